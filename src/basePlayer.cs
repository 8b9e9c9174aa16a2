/*
 * Holds a player's type, id and network name; init and shutdown do nothing.
 */
using UnityEngine;

public class basePlayer
{
    public e_PlayerType _type;
    public int _id;
    public string _name_net;

    basespine _spine;

    void init()
    {
    }

    void shutdown()
    {
    }
}
