/*
 * Drives the main-menu button for the custom event. The button stays hidden until the tutorial
 * reaches Special01. After that, the button opens the event panel, the event is initialized, and
 * each frame the label shows either a fixed ready text or the remaining time.
 */
using UnityEngine;
using UnityEngine.UI;
using UI;
using RTLTMPro;
using Dalsaza.Helper.Singleton;
using Dalsaza.system.Currency;

namespace Dalsaza.system.Spiner
{
    public class EventBtnShower : MonoBehaviour
    {

        public Button spiner_btn;
        public RTLTextMeshPro timer_txt;
        public CustomEvent customEvent;
        public void Start()
        {
            if (Singleton<TutorialManager>.Instance.state < SpecialData.TutorialState.Special01)
            {
                gameObject.SetActive(false);
            }
            else
            {

                // Clearing first drops listeners set in the inspector or elsewhere, so only
                // ShowSpiner runs.
                spiner_btn.onClick.RemoveAllListeners();
                spiner_btn.onClick.AddListener(ShowSpiner);
                customEvent.Init();
            }
        }


        private void LateUpdate()
        {
            UpdateTimer();
        }


        public void ShowSpiner()
        {
            customEvent.Show();
        }

        void UpdateTimer()
        {
            switch (customEvent.state)
            {
                case CustomEvent.State.Free:
                    timer_txt.text = "آماده";
                    break;
                case CustomEvent.State.Wait:
                    timer_txt.text = customEvent.timer.TimeRemindStr;
                    break;
            }
        }


    }
}
