/*
 * Keeps the room state in static fields shared by tyInterface and game code. tyInterface fills
 * them on JOINED and IN frames and clears them all when leaving. The helpers only read this state.
 */
using System.Collections.Generic;

namespace ty
{
    /// <summary>
    /// 房间配置：本机的play id、房间号、房主和房间里的其他玩家（由tyInterface按中继服务器的通知填写）
    /// </summary>
    public class tyConfig
    {
        /// <summary>一个房间的人数</summary>
        public static int g_playsize = 2;
        /// <summary>本机在房间里的play id，不在房间时为0</summary>
        public static int g_ty_playid;
        public static int g_roomid;
        /// <summary>房主的play id（房间里第一个进入的玩家）</summary>
        public static int g_ownerid;
        /// <summary>房间里其他玩家的play id</summary>
        public static Dictionary<int, int> g_targetplayidmap = new Dictionary<int, int>();

        public static bool isRoomOwer()
        {
            // The non-zero check makes this false outside a room, where both ids are 0.
            return g_ty_playid != 0 && g_ty_playid == g_ownerid;
        }

        /// <summary>房间已满员、对局已创建</summary>
        public static bool RoomIsCry()
        {
            return tyInterface.getMe().m_gameState == 2;
        }

        public static int getMeId()
        {
            return g_ty_playid;
        }

        public static int getOtherPlayid()
        {
            // Keys equal values in this map. With more than one other player, which id comes first
            // follows Dictionary order, which is not defined.
            foreach (int id in g_targetplayidmap.Keys)
            {
                return id;
            }
            return 0;
        }
    }
}
