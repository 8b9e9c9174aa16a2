/*
 * Lazily created shared npcMgr, reached through getMe; it holds no state.
 */
using UnityEngine;
using DG.Tweening;

class npcMgr
{
    static npcMgr g_me;

    public static npcMgr getMe()
    {
        if (g_me == null) {
            g_me = new npcMgr();
        }

        return g_me;
    }

    public npcMgr()
    {
    }
}
