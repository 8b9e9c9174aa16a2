/*
 * Lazily created shared skillMgr, reached through getMe; it holds no state.
 */
using UnityEngine;
using DG.Tweening;

class skillMgr
{
    static skillMgr g_me;

    public static skillMgr getMe()
    {
        if (g_me == null) {
            g_me = new skillMgr();
        }

        return g_me;
    }
}
