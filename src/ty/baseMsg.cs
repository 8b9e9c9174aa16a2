/*
 * Message handler bases keyed by m_e_type: handlers get JSON or binary payloads through virtual
 * handle methods, client messages send to the room owner, and server messages send to all or to
 * the other players, tagging each send with their own type.
 */
using Newtonsoft.Json.Linq;

namespace ty
{
    /// <summary>
    /// 消息处理类的共同部分：消息id和两种格式的处理
    /// </summary>
    public class baseMsg
    {
        /// <summary>
        /// Passed as the message id on every send, so it must be set before any send call.
        /// </summary>
        public e_baseMsg_user m_e_type;

        /// <summary>
        /// Does nothing by default; subclasses override the format they receive.
        /// </summary>
        public virtual void handle(JObject jo)
        {
        }

        public virtual void handle_bit(NetIncomingMessage _NetIncomingMessage)
        {
        }
    }

    /// <summary>
    /// 客户端消息：sendToServer*发给房主的同id的msgServer*处理；房主发来的消息由它的handle/handle_bit处理
    /// </summary>
    public class baseUserMsg : baseMsg
    {
        /// <summary>每帧调用一次</summary>
        public virtual void loop()
        {
        }

        public void sendToServer(JObject jo)
        {
            tyInterface.getMe().send(tyInterface.TO_OWNER, m_e_type, jo);
        }

        public void sendToServer_bit(NetOutgoingMessage msg)
        {
            tyInterface.getMe().send(tyInterface.TO_OWNER, m_e_type, msg);
        }
    }

    /// <summary>
    /// 房主（服务器端）消息：处理客户端发来的同id消息，发给其他玩家或所有玩家的msgRoom*
    /// </summary>
    public class baseServerMsg : baseMsg
    {
        public void sendToALL(JObject jo)
        {
            tyInterface.getMe().send(tyInterface.TO_ALL, m_e_type, jo);
        }

        /// <summary>
        /// The binary form reaches only the other players, while sendToALL's JSON reaches everyone.
        /// </summary>
        public void sentToOther_bit(NetOutgoingMessage msg)
        {
            tyInterface.getMe().send(tyInterface.TO_OTHER, m_e_type, msg);
        }
    }
}
