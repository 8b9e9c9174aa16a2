using UnityEngine;
using UnityEngine.SceneManagement;
using ty;
using LitJson;
using UnityEngine.UI;

namespace ty
{
    class serverLogic
    {
        private static serverLogic g_websocketMgr = null;
        /// <summary>
        /// The instance is created on the first call, and every caller shares it.
        /// </summary>
        public static serverLogic getMe()
        {
            if (g_websocketMgr == null)
            {
                g_websocketMgr = new serverLogic();
            }
            return g_websocketMgr;
        }

        private void init()
        {

        }

        /// <summary>
        /// The ownership result is discarded here.
        /// </summary>
        public void loop()
        {
            tyConfig.isRoomOwer();
        }
        void startGame_loop()
        {
          

        }
        void endGame()
        {
          

        }
    }
}
