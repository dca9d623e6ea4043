using UnityEngine;

namespace main
{
    /// <summary>
    /// The game server's address and the player's saved access key.
    /// </summary>
    public static class GameCenter
    {
        /// <summary>
        /// Setting: the game server, on this machine.
        /// </summary>
        public static string url_Main = "http://localhost:5080/";

        public static bool loading;

        public static string key
        {
            get { return PlayerPrefs.GetString("key"); }
            set { PlayerPrefs.SetString("key", value); }
        }

        public static bool IsRegister => key != "";

        public class ConfigUSer
        {
            public string device_id;
            public string game_id;
        }

        public class Root
        {
            public string status;
            public Data data;
        }

        public class Data
        {
            public string access_token;
        }
    }
}
