/*
 * Drives a timed event panel that launches a special gameplay level and pays a currency reward.
 * Its Free or Wait state is saved in PlayerPrefs under SpinState plus the object name, so each
 * instance keeps its own state across sessions. Init, called by EventBtnShower, loads that state,
 * wires the buttons and hands Ready to the timer. PlayEvent starts a random level and moves the
 * state to Wait, and Ready returns it to Free. Win and Lose open the result panels, whose
 * callbacks add the reward, doubled when the panel reports true.
 */
using Dalsaza.system.Currency;
using Dalsaza.system.gamePlay;
using UnityEngine;
using Dalsaza.Tool.Timer;
using System;
using TMPro;
using UI;
using Dalsaza.Helper.Singleton;
using static Dalsaza.system.Spiner.CustomEvent;
using RTLTMPro;
using UnityEngine.Events;
using static Dalsaza.system.supersonic.InterstialsManager;
using Dalsaza.Client.Sound;

namespace Dalsaza.system.Spiner
{
    public class CustomEvent : StateBase
    {
        public GameObject root;
        [HideInInspector]
        public bool show;
        public State state;
        public CurrencyManager.CurrencyNeeded winReward;
        public CurrencyManager.CurrencyNeeded loseReward;
        public GamePlay gamePlay;
        public LevelData[] levelData;
        public CurrencyGroupShower_Item rewardShower;
        [Header("-> UI")]
        public ButtonController play_btn;
        [Header("-> UI")]
        public ButtonController hide_btn;
        public RTLTextMeshPro spinBtn_txt;
        public RTLTextMeshPro timer_Reset_txt;

        [Header("-> Timer")]
        public Timer timer;

        [Header("-> Sfx")]
        public SpecialData.Sound.Sfx give_Reward;


        private void Awake()
        {
            // Starts hidden until the event button calls Show.
            Hide();
        }

        public override void UpdateAction(GameManager.State _state)
        {
            base.UpdateAction(_state);
            // Returning to the main menu closes both the panel and the gameplay object.
            if (_state == GameManager.State.MainMenu)
            {
                Hide();
                gamePlay.gameObject.SetActive(false);
            }
        }

        public void Init()
        {
            // A missing key reads 0, which is State.Free, so on a first launch the event can be
            // played at once.
            state = (State)PlayerPrefs.GetInt("SpinState" + name, 0);
            hide_btn.onClick = Hide;
            SetInformation();

            timer.Init(Ready);
            if (state == State.Free)
            {
                // Ready(0) saves Free again and refreshes the button.
                Ready(0);
            }

            if (state == State.Free)
            {
                timer_Reset_txt.text = "آماده";
            }
            else
            {
                timer_Reset_txt.text = timer.TimeRemindStr;
            }


            play_btn.onClick = PlayEvent;

        }

        [Serializable]
        public class package
        {
            public string name;
            public CurrencyManager.CurrencyNeeded reward;
            public int Chance = 10;
        }


        public void Show()
        {
            root.SetActive(true);
            rewardShower.Show(winReward);
            show = true;
        }

        public void Hide()
        {
            show = false;
            root.SetActive(false);

        }


        void SetInformation()
        {
            // Wait hides the play button, so PlayEvent can be started from the panel only in the
            // Free state.
            switch (state)
            {
                case State.Free:
                    play_btn.btn.interactable = true;
                    spinBtn_txt.text = "رایگان";
                    play_btn.gameObject.SetActive(true);
                    break;
                case State.Wait:
                    play_btn.btn.interactable = true;
                    spinBtn_txt.text = "تکمیل";
                    play_btn.gameObject.SetActive(false);
                    break;
            }
        }

        void Nextstate()
        {
            if (state == State.Free)
            {
                // Only Free moves to Wait; moving back to Free is left to Ready.
                state = State.Wait;
            }
            PlayerPrefs.SetInt("SpinState" + name, (int)state);
            SetInformation();
            // Init runs again so the timer is handed Ready again and the label matches the new
            // state.
            Init();
        }


        public void LateUpdate()
        {
            if (state == State.Free)
            {
                timer_Reset_txt.text = "آماده";
            }
            else
            {
                timer_Reset_txt.text = timer.TimeRemindStr;
            }

        }

        public void PlayEvent()
        {
            gamePlay.reward = winReward;
            gamePlay.nameLevel = "رویداد بطری خانواده";
            gamePlay.gameObject.SetActive(true);
            gamePlay.isplaying = true;
            Time.timeScale = 1;
            // Picks one level at random; Random.Range with ints excludes the upper bound, so any
            // index from 0 to Length-1 can come up.
            gamePlay.MakeNewLevel(levelData[UnityEngine.Random.Range(0, levelData.Length)].data);
            gamePlay.Play();
            GameManager.SetState(GameManager.State.EvenBig);
            Hide();
            gamePlay.win = Win;
            gamePlay.lose = Lose;
            // The state moves to Wait as soon as the level starts, not when it ends.
            Nextstate();
            gamePlay.hud.powerUp_01.Hide();
            gamePlay.hud.powerUp_02.Hide();
        }

        public void Win()
        {
            GameManager.win.Show(winReward, AddReward);
            GameManager.SetState(GameManager.State.MainMenu);
            Hide();
        }

        public void AddReward(bool _state)
        {
            CurrencyManager.Instance.AddCurrency(new CurrencyManager.CurrencyNeeded
            {
                count = winReward.count * (_state ? 2 : 1),
                type = winReward.type
            }, transform.position, "Event", "Win");
            Hide();
            gamePlay.gameObject.SetActive(false);
        }

        public void Lose()
        {
            GameManager.gameOver.Show(loseReward, AddLoseReward);
        }

        public void AddLoseReward(bool _state)
        {
            CurrencyManager.Instance.AddCurrency(new CurrencyManager.CurrencyNeeded
            {
                count = loseReward.count * (_state ? 2 : 1),
                type = loseReward.type
            }, transform.position, "Event", "Lose");
            Hide();
            gamePlay.gameObject.SetActive(false);
            // The lose path sets the main menu state here, while Win sets it itself when it shows
            // its panel.
            GameManager.SetState(GameManager.State.MainMenu);
        }
        public void Ready(int _value)
        {
            state = State.Free;

            PlayerPrefs.SetInt("SpinState" + name, (int)state);

            SetInformation();
        }


        void GiveReward()
        {
            CurrencyManager.Instance.AddCurrency(winReward, "Reward", "Spine");
            Nextstate();
            Singleton<SoundController>.Instance.Play(give_Reward);
        }

        public enum State
        {
            Free,
            Wait = 2
        }

    }
}
