/*
 * Copies its inspector-set managers into static fields, so other code can reach them through the
 * class, and binds four buttons to state changes. SetState activates only the page whose index
 * equals the state's value, then passes the state to every StateBase. Win and ExtraChanceTime open
 * a reward page and give it a callback that pays the reward or resumes the level.
 */
using Dalsaza.system.Currency;
using Dalsaza.system.Server;
using Dalsaza.system.Shop;
using Dalsaza.system.supersonic;
using UnityEngine;

/// <summary>
/// The start: holds the scene's managers and moves every state page between the game states.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Each state's value is the index of its page in pages.
    /// </summary>
    public enum State { MainMenu, GamePlay, Pause, EvenBig }

    public static ShopManager shop;
    public static RewardShower rewardShower;
    public static GamePlay gamePlay;
    public static InterstialsManager ads;
    public static EnergySystem energySystem;
    public static BuyPowerUpPage buyPowerUpPage;
    public static LevelManager level;
    public static RewardPage win;
    public static RewardPage gameOver;

    [Header("-> Managers")]
    public RewardShower rewardShower_;
    public InterstialsManager ads_;
    public EnergySystem energySystem_;
    public BuyPowerUpPage buyPowerUpPage_;
    public LevelManager level_;
    public RewardPage win_;
    public RewardPage gameOver_;
    public UserController userController;

    [Header("-> UI")]
    /// <summary>
    /// One page for each state, shown while the game is in that state.
    /// </summary>
    public GameObject[] pages;
    public ButtonController play_btn;
    public ButtonController pause_btn;
    public ButtonController resume_btn;
    public ButtonController home_btn;

    /// <summary>
    /// Unity runs Awake on scene objects before any Start, so Start methods can use these statics.
    /// </summary>
    private void Awake()
    {
        rewardShower = rewardShower_;
        ads = ads_;
        energySystem = energySystem_;
        buyPowerUpPage = buyPowerUpPage_;
        level = level_;
        win = win_;
        gameOver = gameOver_;

        play_btn.onClick = delegate { SetState(State.GamePlay); };
        pause_btn.onClick = delegate { SetState(State.Pause); };
        resume_btn.onClick = delegate { SetState(State.GamePlay); };
        home_btn.onClick = delegate { SetState(State.MainMenu); };
    }

    private void Start()
    {
        userController.Init();
        SetState(State.MainMenu);
    }

    public static void SetState(State _state)
    {
        print("State -> " + _state);
        // Looked up on each call because the method is static; with no GameManager in the scene
        // the loop below throws.
        GameManager manager = FindAnyObjectByType<GameManager>();
        // GamePlay is 1, so only pages[1] stays active; a state past the array's end leaves every
        // page inactive.
        for (int i = 0; i < manager.pages.Length; i++)
            manager.pages[i].SetActive(i == (int)_state);

        // Runs after the pages are switched, so UpdateAction overrides see the new page already
        // active.
        foreach (StateBase page in FindObjectsByType<StateBase>())
            page.UpdateAction(_state);
    }

    public static void Win(CurrencyManager.CurrencyNeeded _reward)
    {
        win.Show(_reward, delegate (bool _double)
        {
            CurrencyManager.Instance.AddCurrency(new CurrencyManager.CurrencyNeeded
            {
                count = _reward.count * (_double ? 2 : 1),
                type = _reward.type
            }, win.transform.position, "Level", "Win");
        });
        SetState(State.MainMenu);
    }

    /// <summary>
    /// Time is up: an ad gives more time and the level plays on; closing takes the reward.
    /// </summary>
    public static void ExtraChanceTime(CurrencyManager.CurrencyNeeded _reward)
    {
        gameOver.Show(_reward, delegate (bool _watched)
        {
            if (_watched)
            {
                // After a watched ad the level plays on and pays nothing.
                level.Continue();
                level.gamePlay.isplaying = true;
            }
            else
            {
                // When the page is closed, the unchanged reward is flown in and the game returns
                // to the main menu.
                CurrencyManager.Instance.AddCurrency(_reward, gameOver.transform.position, "Level", "Lose");
                SetState(State.MainMenu);
            }
        });
    }
}
