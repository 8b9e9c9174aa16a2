using UnityEngine;
using DG.Tweening;

class skillMgr
{
    static skillMgr g_itemData;

    public static skillMgr getMe()
    {
        if (g_itemData == null) {
            g_itemData = new skillMgr();
        }

        return g_itemData;
    }
}
