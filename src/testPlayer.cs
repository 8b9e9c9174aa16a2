/*
 * basePlayer subclass that adds nothing beyond an empty constructor.
 */
using UnityEngine;

class testPlayer : basePlayer
{
    public testPlayer()
    {
    }
}
