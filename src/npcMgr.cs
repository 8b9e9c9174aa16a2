using UnityEngine;
using DG.Tweening;

class npcMgr
{
    static npcMgr g_itemData;

    public static npcMgr getMe()
    {
        if (g_itemData == null) {
            g_itemData = new npcMgr();
        }

        return g_itemData;
    }

    public npcMgr()
    {
    }
}
