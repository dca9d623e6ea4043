using System;
using UnityEngine;
using UnityEngine.Events;

namespace Dalsaza.Tool.Timer
{
    /// <summary>
    /// A countdown saved by its end time, so it goes on while the game is closed.
    /// </summary>
    public class Timer : MonoBehaviour
    {
        [Header("-> Seconds")]
        public float duration = 3600;

        private UnityAction<int> action;

        private string key => "Timer" + name;

        private DateTime end
        {
            get { return new DateTime(long.Parse(PlayerPrefs.GetString(key, "0"))); }
            set { PlayerPrefs.SetString(key, value.Ticks.ToString()); }
        }

        public string TimeRemindStr
        {
            get
            {
                TimeSpan remind = end - DateTime.Now;
                return (remind < TimeSpan.Zero ? TimeSpan.Zero : remind).ToString(@"hh\:mm\:ss");
            }
        }

        /// <summary>
        /// Keeps the running countdown, or starts one; when it ends the action gets the whole periods passed.
        /// </summary>
        public void Init(UnityAction<int> _action)
        {
            action = _action;
            if (!PlayerPrefs.HasKey(key))
                end = DateTime.Now.AddSeconds(duration);
        }

        private void Update()
        {
            if (action == null || !PlayerPrefs.HasKey(key) || DateTime.Now < end)
                return;

            int periods = 1 + (int)((DateTime.Now - end).TotalSeconds / duration);
            PlayerPrefs.DeleteKey(key);
            action(periods);
        }
    }
}
