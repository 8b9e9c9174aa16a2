/*
 * Makes an int ID from the first four bytes of a new Guid; it can be negative.
 */
using UnityEngine;
using System;
using System.Collections.Concurrent;

public class Utility
{
    public static int CreateUUID()
    {
        return BitConverter.ToInt32(Guid.NewGuid().ToByteArray(), 0);
    }
}
