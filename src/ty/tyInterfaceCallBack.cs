/*
 * Defines the events tyInterface reports to the game as virtual methods that do nothing, so a
 * subclass overrides only the ones it needs. On FULL, onjointRoomServerOk runs before createscene.
 * The error string is small JSON such as {"error":"connect"} or {"error":"lost"}.
 */
using Newtonsoft.Json.Linq;

namespace ty
{
    /// <summary>
    /// 网络事件回调，游戏继承它（TyCallBack）并交给tyInterface.m_tyInterfaceCallBack
    /// </summary>
    public class tyInterfaceCallBack
    {
        /// <summary>其他玩家进入房间</summary>
        public virtual void playin(int playid) { }
        /// <summary>玩家离开房间</summary>
        public virtual void playout(int playid) { }
        public virtual void createObj(int objid, float x) { }
        public virtual void deleteObj(int objid) { }
        /// <summary>房间满员，创建对局</summary>
        public virtual void createscene() { }
        /// <summary>进入房间成功（房间满员）</summary>
        public virtual void onjointRoomServerOk(JObject jo) { }
        /// <summary>连接服务器失败或断开</summary>
        public virtual void onjointRoomServerError(string json) { }
    }
}
