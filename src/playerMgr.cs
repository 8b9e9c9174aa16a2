/*
 * Keeps players in _basePlayerMap keyed by id and picks players by comparing their ids with
 * ty.tyConfig.g_ty_playid. The base lookup, create and delete methods are empty virtual hooks.
 */
using System.Collections.Generic;
using UnityEngine;

class playerMgr
{
    static playerMgr g_me;

    public static playerMgr getMe()
    {
        if (g_me == null) {
            g_me = new playerMgr();
        }

        return g_me;
    }


    /// <summary>
    /// 玩家数据
    /// </summary>
    public Dictionary<int, basePlayer> _basePlayerMap = new Dictionary<int, basePlayer>();

    public virtual void init()
    {
    }

    public virtual void shutdown()
    {
    }

    /// <summary>
    /// The base version always returns null, so getMyPlayer yields null unless a subclass overrides
    /// this method.
    /// </summary>
    public virtual basePlayer getPlayer(int id)
    {
        return null;
    }

    public virtual basePlayer createPlayer(e_PlayerType type, int id)
    {
        return null;
    }

    public virtual void deletePlayer(int id)
    {
    }

    /// <summary>
    /// Returns the first entry whose key differs from ty.tyConfig.g_ty_playid, in dictionary
    /// enumeration order. It returns null when the map is empty or holds only that id.
    /// </summary>
    public basePlayer getOhtherPlayer()
    {
        foreach (var item in _basePlayerMap) {
            if (ty.tyConfig.g_ty_playid != item.Key) {
                return item.Value;
            }
        }

        return null;
    }

    public basePlayer getMyPlayer()
    {
        return getPlayer(ty.tyConfig.g_ty_playid);
    }

    /// <summary>
    /// Forwards to the id overload, so a subclass only needs to override that one.
    /// </summary>
    public virtual void deletePlayer(basePlayer player)
    {
        deletePlayer(player._id);
    }

    public void loop()
    {
    }
}
