/*
 * Connects the game state machine to GamePlay. It picks the level for the saved index, decides
 * whether to generate a new layout or restore the saved one, and handles win, loss, pause,
 * continue and boosters. The level index is kept through ObscuredPrefs and a ResetGame flag in
 * PlayerPrefs. A win sets ResetGame and advances the index, so the next Play generates a new
 * shuffle, while a restart reuses the saved one.
 */
using Dalsaza.Client.Sound;
using Dalsaza.Helper.Singleton;
using Dalsaza.SpecialData;
using Dalsaza.SpecialData.Sound;
using Dalsaza.system.Currency;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : StateBase
{
    public GamePlay gamePlay;
    public Config config;

    [Header("-> Reward")]
    public CurrencyManager.CurrencyNeeded reward;

    private bool booster_01;
    private bool booster_02;

    /// <summary>
    /// Zero-based index, read from and written to storage on every access.
    /// </summary>
    public int indexLevel
    {
        get { return CodeStage.AntiCheat.Storage.ObscuredPrefs.GetInt("Level"); }
        set { CodeStage.AntiCheat.Storage.ObscuredPrefs.SetInt("Level", value); }
    }

    public bool ResetGame
    {
        // Defaults to true when the key is missing, so the first run generates a layout.
        get { return PlayerPrefs.GetInt("ResetGame2", 1) == 1; }
        set { PlayerPrefs.SetInt("ResetGame2", value ? 1 : 0); }
    }

    /// <summary>
    /// Index 0 shows as level 1.
    /// </summary>
    public string nameLevel => "مرحله " + (1 + indexLevel);

    private void Awake()
    {
        gamePlay.win = Win;
        gamePlay.lose = GameOver;
    }


    public override void UpdateAction(GameManager.State _state)
    {
        base.UpdateAction(_state);

        switch (_state)
        {
            case GameManager.State.MainMenu:
                Hide();
                gamePlay.pause = false;
                GameManager.ads.ShowBanner();

                gamePlay.booster_01 = gamePlay.booster_02 = booster_01 = booster_02 = false;
                break;

            case GameManager.State.GamePlay:
                // Returning from pause resumes without reloading; any other entry starts a full
                // Play.
                if (gamePlay.pause)
                {
                    gamePlay.isplaying = true;
                    Time.timeScale = 1;
                }
                else
                    Play();
                break;

            case GameManager.State.Pause:
                gamePlay.isplaying = false;
                // A time scale of 0 halts FixedUpdate and the timer, and isplaying false blocks
                // clicks.
                Time.timeScale = 0;
                gamePlay.pause = true;
                break;
        }
    }

    public void Play()
    {
        // Order matters: activating the object registers it with GameManager, LoadLevel fills
        // nowLevel, and only then can gamePlay.Play read the level time.
        gamePlay.reward = config.firstReward;
        gamePlay.nameLevel = nameLevel;
        gamePlay.gameObject.SetActive(true);
        LoadLevel();

        gamePlay.isplaying = true;
        Time.timeScale = 1;
        gamePlay.Play();

        Singleton<TutorialManager>.Instance.Next(Tutorial.Idle);
        Singleton<TutorialManager>.Instance.Next(Tutorial.Wait);

        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, LastLevel().name);

        // The tutorial is ended from the fourth level on.
        if (indexLevel > 2) Singleton<TutorialManager>.Instance.End();
    }

    public LevelData.Data LastLevel()
    {
        // Starter levels come first, then config.levels repeats. For example, 3 starter levels and
        // 10 levels at index 15 give levels[2].
        if (indexLevel < config.startetLevel.Length)
            return config.startetLevel[indexLevel].data;

        return config.levels[(indexLevel - config.startetLevel.Length) % config.levels.Length].data;
    }

    public void GameOver()
    {
        print("Game Over - Time");

        // Offers the extra-chance flow with this class's reward.
        GameManager.ExtraChanceTime(reward);

        gamePlay.isplaying = false;

        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, LastLevel().name);
    }

    public void LoadLevel()
    {
        StopAllCoroutines();

        if (ResetGame)
        {
            gamePlay.MakeNewLevel(LastLevel());
            // The flag is cleared after generating, so the next load restores this layout.
            ResetGame = false;
            return;
        }

        gamePlay.LoadSavedLevel(LastLevel());
    }

    public void Restart()
    {
        gamePlay.LoadSavedLevel(LastLevel());
    }

    public void ResetLevel()
    {
        // Forces a new shuffle of the current level.
        ResetGame = true;
        Play();
    }

    public void Win()
    {
        // Setting ResetGame before LevelUp means the next level is generated, not loaded.
        ResetGame = true;

        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, LastLevel().name);

        LevelUp();

        GameManager.Win(config.firstReward);

        GameManager.energySystem.AddHp(1, false);

        SoundController.Instance.Play(Sfx.Win);

        Singleton<TutorialManager>.Instance.Next(Tutorial.Push_Color);
        Singleton<TutorialManager>.Instance.Next(Tutorial.Second_Level);
    }

    public void LevelUp()
    {
        indexLevel++;
    }

    #region Other

    public void Hide()
    {
        gamePlay.gameObject.SetActive(false);
    }

    public void Continue()
    {
        gamePlay.timer += config.timeExtraChance;

        GameAnalytics.NewDesignEvent("Extrachnace" + ":" + LastLevel().name);
    }
    #endregion

    #region Booster

    public void SetBooster(bool _booster_01, bool _booster_02)
    {
        // GamePlay and this class both keep copies, and both are cleared on return to the main
        // menu.
        gamePlay.booster_01 = booster_01 = _booster_01;
        gamePlay.booster_02 = booster_02 = _booster_02;

        if (booster_01)
        {
            GameAnalytics.NewDesignEvent("Booster:Booster_01" + ":" + LastLevel().name);
        }
        if (booster_02)
        {
            GameAnalytics.NewDesignEvent("Booster:Booster_02" + ":" + LastLevel().name);
        }
    }
    #endregion
}
