/*
 * Singleton message for a player's name, created on first getMe call. Incoming messages are passed
 * unchanged to msgRoomPlayerName.handle. sendto packs the player id and name into a JSON object
 * under "playid" and "name" and hands it to sendToALL.
 */
using LitJson;
using Newtonsoft.Json.Linq;

namespace ty
{
    //设置用户姓名并通知（广播）给房间所有用户
    class msgServerPlayerName :baseServerMsg
    {
        private static msgServerPlayerName g_me = null;
        public static msgServerPlayerName getMe()
        {
            if (g_me == null)
            {
                g_me = new msgServerPlayerName();
            }
            return g_me;
        }

        public msgServerPlayerName()
        {
            m_e_type = e_baseMsg_user.e_basemsg_name;
        }


        public override void handle(JObject jo)
        {

            msgRoomPlayerName.getMe().handle(jo);


        }

        public void sendto(int playid,string name)
        {
            JObject jo = new JObject();
            jo.Add(new JProperty("playid", playid) );
            jo.Add(new JProperty("name", name));
            sendToALL(jo);
        }
    }
}
