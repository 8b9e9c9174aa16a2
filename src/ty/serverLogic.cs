/*
 * Singleton for server-side game flow, created on first use. loop only calls tyConfig.isRoomOwer
 * and ignores the result, and init, startGame_loop and endGame have empty bodies.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ty;
using LitJson;
using UnityEngine.UI;

namespace ty
{
    class serverLogic
    {
        private static serverLogic g_me = null;
        public static serverLogic getMe()
        {
            if (g_me == null)
            {
                g_me = new serverLogic();
            }
            return g_me;
        }

        private void init()
        {

        }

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
