/*
 * Counts the players in the room: the local player once it has a play id, plus each other player
 * recorded in tyConfig. For example, after JOINED and one IN frame the count is 2.
 */
namespace ty
{
    /// <summary>
    /// 房间里的玩家人数（本机加上其他玩家）
    /// </summary>
    public class roomPlayerMgr
    {
        private static roomPlayerMgr g_me;
        public static roomPlayerMgr getMe()
        {
            if (g_me == null)
            {
                g_me = new roomPlayerMgr();
            }
            return g_me;
        }

        public int getPlayerCount()
        {
            return (tyConfig.g_ty_playid != 0 ? 1 : 0) + tyConfig.g_targetplayidmap.Count;
        }
    }
}
