/*
 * Runs one level of a colour-sorting puzzle. It builds or restores bottles that hold colour
 * indices, turns two clicks into a pour from one bottle to another, counts down a level timer and
 * decides win or loss. MakeNewLevel shuffles colour items into bottles and saves the layout to
 * PlayerPrefs as JSON; LoadSavedLevel rebuilds bottles and targets from that save and falls back
 * to MakeNewLevel when nothing is stored. Play reads nowLevel, so one of those two must run first.
 * LateUpdate handles clicks, FixedUpdate drives the timer and the animated progress bar, and
 * ChekEndLevel and GameOver raise the win and lose callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using System;
using Dalsaza.Tool.ObjectPool;
using Dalsaza.system.Currency;
using Dalsaza.Helper.Singleton;
using Dalsaza.Client.Sound;
using Dalsaza.SpecialData.Sound;
using GameAnalyticsSDK;
using CandyCoded.HapticFeedback;
using CandyCoded.HapticFeedback.Android;

public class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Idle waits for a click that picks a source bottle; Select holds that source and waits for
    /// the click on the bottle to pour into.
    /// </summary>
    public State state;

    public enum State
    {
        Idle, Select
    }

    [HideInInspector] public bool isplaying;

    public HUD hud;

    /// <summary>
    /// Seconds left in the level: set to nowLevel.time in Play, lowered in FixedUpdate, raised by
    /// booster 1 and by LevelManager.Continue.
    /// </summary>
    public float timer;

    /// <summary>
    /// Items a full bottle holds. Each full bottle in the level adds this many items to the shuffle
    /// pool, and a complete bottle gives capecity - 1 matching neighbour pairs to the progress
    /// count.
    /// </summary>
    public int capecity = 5;
    /// <summary>
    /// Bottle count shared by level building, clicking and progress. It is recomputed from the
    /// level colours and grows with each AddEmptyBottle. FindStack indexes bottles up to this
    /// value, so it has to match bottles.Count.
    /// </summary>
    private int length = 10;
    public Config config;

    public bool isTimer = true;

    public bool pause;

    public SortingItem sorting;

    /// <summary>
    /// selected is the source chosen in Idle and selected2 the target chosen in Select; both are
    /// cleared after every pour attempt.
    /// </summary>
    public Bottle selected;
    public Bottle selected2;

    public List<Bottle> bottles = new List<Bottle>();

    public ObjectPool<Bottle> poolBottle;

    public LevelData.Data nowLevel;

    [Header("-> Reward")]
    public CurrencyManager.CurrencyNeeded reward;
    [Header("-> Target")]
    public ObjectPool<TargetShower> poolTargetShower;
    public Target[] targets;

    [Header("-> ")]
    public CurrencyManager.CurrencyName typeRewardedPowerUp;

    /// <summary>
    /// While freezeTime is true, FixedUpdate counts timerFreez up instead of lowering timer, until
    /// config.freezeTimePowerUp_02 seconds have passed.
    /// </summary>
    private bool freezeTime;
    private float timerFreez;
    /// <summary>
    /// LevelManager.Awake assigns these; each is null-checked before it is invoked.
    /// </summary>
    public UnityEngine.Events.UnityAction win;
    public UnityEngine.Events.UnityAction lose;

    [Header("-> SFX")]
    public Audio audio;

    /// <summary>
    /// Screen-space start point of the reward animation in AddRewardBottle.
    /// </summary>
    private Vector3 cachePos;

    internal string nameLevel;

    private void Awake()
    {
        // Both pools have to be ready before MakeNewLevel or LoadSavedLevel takes objects from
        // them.
        poolBottle.Init();
        poolTargetShower.Init();
    }

    private void OnEnable()
    {
        // LevelManager.Play activates this object before it loads a level, so the GameManager
        // reference is set by then.
        GameManager.gamePlay = this;
    }

    public void Start()
    {
        SoundController.Instance.Play(audio);
    }

    private void LateUpdate()
    {
        // Clicks are ignored while paused, after a loss and during the delay before a win.
        if (!isplaying)
            return;

        switch (state)
        {
            case State.Idle:
                if (Input.GetMouseButtonDown(0))
                {
                    // ChekPop picks the bottle under the cursor. If Select(true) refuses it, the
                    // state stays Idle with nothing held.
                    selected = FindStack(true);
                    if (selected != null)
                    {
                        if (selected.Select(true))
                        {
                            state = State.Select;
                        }
                        else
                        {
                            selected = null;
                        }
                    }
                }
                break;

            case State.Select:
                if (Input.GetMouseButtonDown(0))
                {
                    // ChekPush finds the target. Clicking empty space keeps the source held and
                    // the state at Select.
                    selected2 = FindStack(false);

                    if (!selected2)
                    {
                        selected2 = null;
                        return;
                    }

                    // Clicking the source a second time releases it and returns to Idle.
                    if (selected2 == null || selected == selected2)
                    {
                        state = State.Idle;
                        selected.Select(false);
                        selected = selected2 = null;
                        return;
                    }

                    // Push gets the source's top item and the source bottle and returns how many
                    // items it accepted; Pop then takes that many from the source. A return of 0
                    // means the pour was refused, so both selections clear, FalseClick runs on the
                    // target and a vibration and error sound play.
                    int value = selected2.Push(selected.Peek(), selected);
                    if (value != 0)
                    {
                        selected.Select(false);
                        selected.Pop(value, selected2);
                        state = State.Idle;
                        selected = selected2 = null;
                    }
                    else
                    {
                        selected.Select(false);
                        selected = null;
                        state = State.Idle;
                        selected2.FalseClick();
                        selected2 = null;
                        Vibrate(1);
                        SoundController.Instance.Play(Sfx.FalseSelect);
                    }
                }
                break;
        }
    }

    private void FixedUpdate()
    {
        if (!isplaying)
            return;

        // The progress bar keeps animating even in levels with no timer.
        UpdateShowProgesBar();

        if (!isTimer)
            return;
        if (freezeTime)
        {
            timerFreez += Time.fixedDeltaTime;
            // Once the freeze has lasted longer than the configured time, the HUD is told and the
            // countdown resumes on the next step.
            if (timerFreez > config.freezeTimePowerUp_02)
            {
                freezeTime = false;
                hud.SetFreezTime(freezeTime);
            }
        }
        else
        {
            timer -= Time.fixedDeltaTime;
            // The HUD gets whole seconds and the fraction left. For example, 45.6 s of a 60 s
            // level shows 45 and 0.76.
            hud.SetTimer((int)timer, timer / nowLevel.time);
            if (timer <= 0)
            {
                // GameOver clears isplaying, so both update methods stop after this step.
                GameOver();
            }
        }
    }

    public void Play()
    {
        state = State.Idle;
        isplaying = true;
        hud.poolTarget.HideAll();
        // Booster 1 adds its extra time when the reward animation below ends.
        timer = nowLevel.time;

        if (booster_01)
        {
            // The animation flies from the bottom centre of the screen to the timer text. The
            // extra seconds are added only when it finishes.
            GameManager.rewardShower.Show(config.srExtraTime, "", "", Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0)),
                hud.timer_txt.transform.position, 4, delegate { timer += config.timeExtraBooster; });
        }

        SoundController.Instance.Play(Sfx.StartLevel);

        // One analytics design event is sent per level start, keyed by the level name.
        GameAnalytics.NewDesignEvent("Level:Play:" + nowLevel.name);

        freezeTime = false;
        hud.SetFreezTime(freezeTime);

        InitProgresBar();

        // Links the two power-up buttons to their handlers and to their config data.
        hud.powerUp_01.SetData(PowerUp_01_AddBottle, config.powerUp_01);
        hud.powerUp_02.SetData(PowerUp_02_FreezeTime, config.powerUp_02);
    }

    public void GameOver()
    {
        print("Game Over - Time");
        isplaying = false;
        if (lose != null)
            lose();
    }

    /// <summary>
    /// -> بذست آوردن شخصی که باید .<- 
    /// </summary>
    public Bottle FindStack(bool _pop)
    {
        Vector2 mousePos2D = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        // Returns the first of the first length bottles that accepts the cursor position, or null
        // when none does.
        for (int i = 0; i < length; i++)
        {
            if (_pop)
            {
                if (bottles[i].ChekPop(mousePos2D))
                    return bottles[i];
            }
            else
            {
                if (bottles[i].ChekPush(mousePos2D))
                    return bottles[i];
            }
        }

        return null;
    }

    internal void AddRewardBottle(Bottle _bottle)
    {
        // For targeted levels, each unfinished target whose Chek matches the completed bottle's
        // colour launches an animation from the bottle to that target's shower. The target's count
        // drops only when the animation ends, through Use.
        if (nowLevel.haveTarget)
            for (int i = 0, lenght = targets.Length; i < lenght; i++)
                if (targets[i].Chek(_bottle.CompletedColor))
                {
                    // A for-loop variable is shared by all iterations, so the delegate captures
                    // this copy instead of i.
                    int index = i;
                    cachePos = Camera.main.WorldToScreenPoint(_bottle.transform.position);

                    GameManager.rewardShower.Show(config.srBottle[_bottle.CompletedIndexColor],
                        "", "", cachePos,
                        targets[i].shower.transform.position,
                        1, delegate
                        {
                            targets[index].Use(_bottle.CompletedColor);
                        });

                    // The bottle is hidden right away, before its reward animation ends.
                    _bottle.Hide();

                    Vibrate(1);
                }
    }

    /// <summary>
    /// -> گرفتن سپریت رنگ خواسته شده.<- 
    /// </summary>
    public Sprite GetSprite(int _value)
    {
        // Colour indices from the level data are used directly as indices into config.sprites.
        return config.sprites[_value];
    }

    public void Sort(bool _fast)
    {
        // The grid is laid out first; then each bottle moves to its new slot, instantly when _fast
        // is true.
        sorting.Sort();
        for (int i = 0; i < bottles.Count; i++)
            bottles[i].ResetPos(_fast);
    }

    /// <summary>
    /// -> ساختن بُطری های شماره دار بر اساس اطلاعات لول .<- 
    /// </summary>
    public void MakeNewLevel(LevelData.Data _level)
    {
        print("---------------> " + _level.name);
        nowLevel = _level;
        length = 0;
        // Each collors entry is the number of full bottles of that colour index, so length is
        // their sum, plus one for the tutorial. For example, {2, 3} gives 5 bottles, or 6 in the
        // tutorial.
        for (int i = nowLevel.collors.Length - 1; i > -1; i--)
            length += nowLevel.collors[i];
        if (nowLevel.toutorial)
            length++;


        poolTargetShower.HideAll();

        if (nowLevel.haveTarget)
        {
            // Each entry in nowLevel.targets is a colour index. The target needs as many completed
            // bottles as that colour has in collors. An entry that matches no colour index stays
            // null.
            targets = new Target[nowLevel.targets.Length];
            for (int i = 0; i < nowLevel.targets.Length; i++)
                for (int j = 0; j < nowLevel.collors.Length; j++)
                    if (nowLevel.targets[i] == j)
                    {
                        targets[i] = new Target()
                        {
                            isDone = false,
                            shower = poolTargetShower.EmptyObject,
                            target = new LevelData.Target() { spr = config.sprites[j], count = nowLevel.collors[j] }
                        };
                        targets[i].shower.Show(targets[i].target);
                    }
        }


        nowLevel.bottles = new List<int>[length];

        // Holds capecity items per full bottle. For example, collors {2, 1} with capecity 5 gives
        // ten 0s and five 1s.
        List<int> pool = new List<int>();
        for (int i = 0; i < nowLevel.collors.Length; i++)
            for (int j = 0; j < nowLevel.collors[i]; j++)
                for (int k = 0; k < capecity; k++)
                    pool.Add(i);

        if (nowLevel.toutorial)
        {
            // The tutorial uses a fixed layout: bottle 0 holds one item of colour 0 and bottle 1
            // holds three.
            nowLevel.bottles[0] = new List<int>();
            nowLevel.bottles[1] = new List<int>();
            nowLevel.bottles[0].Add(0);
            nowLevel.bottles[1].Add(0);
            nowLevel.bottles[1].Add(0);
            nowLevel.bottles[1].Add(0);
        }
        else
            for (int i = 0; i < length; i++)
            {
                nowLevel.bottles[i] = new List<int>();
                // Each bottle draws random items from the pool without putting them back. The pool
                // holds exactly capecity items per bottle, so every bottle ends full and the pool
                // ends empty.
                for (int j = 0; j < capecity && pool.Count > 0; j++)
                {
                    int r = UnityEngine.Random.Range(0, pool.Count);
                    nowLevel.bottles[i].Add(pool[r]);
                    pool.RemoveAt(r);
                }
            }

        // The layout is rejected if any bottle has all items of one colour. For example,
        // [2,2,2,2,2] fails and [2,2,1,2,2] passes; a bottle with one item or none also fails.
        bool ischekSuccess = true;
        for (int i = 0; i < length && ischekSuccess; i++)
        {
            bool isFullFirst = true;
            for (int j = 1; j < nowLevel.bottles[i].Count && isFullFirst; j++)
                if (nowLevel.bottles[i][j - 1] != nowLevel.bottles[i][j])
                    isFullFirst = false;

            if (isFullFirst)
                ischekSuccess = false;

        }

        print("MakedLevel --- " + ischekSuccess);

        // A rejected non-tutorial layout is rebuilt by calling this method again with the same
        // level data, until a layout passes. The tutorial layout is always accepted.
        if (!nowLevel.toutorial && !ischekSuccess)
        {
            MakeNewLevel(nowLevel);
            return;
        }

        poolBottle.HideAll();
        bottles.Clear();
        for (int i = 0; i < length; i++)
        {
            bottles.Add(poolBottle.EmptyObject);
            bottles[i].Init(this, nowLevel.bottles[i].ToArray(), nowLevel.hideSecenderyItem);
        }

        // Adds the level's countFree empty bottles, plus one more with booster 2. Each one raises
        // length.
        int added = nowLevel.countFree + (booster_02 ? 1 : 0);
        for (int i = 0; i < added; i++)
        {
            AddEmptyBottle();
        }

        Sort(true);

        // The key is "LevelData" plus this GameObject's name. The saved data holds only the filled
        // bottles, because empty ones are added again on load.
        PlayerPrefs.SetString("LevelData" + name, JsonConvert.SerializeObject(nowLevel));
    }

    public void AddEmptyBottle()
    {
        // Appends a pooled bottle with an empty stack and raises length, so FindStack and the
        // layout include it.
        int[] stack = new int[0];
        bottles.Add(poolBottle.EmptyObject);
        bottles[bottles.Count - 1].Init(this, stack, nowLevel.hideSecenderyItem);
        length++;
    }

    /// <summary>
    /// -> بارگیری کارافزار ساخته شده<- 
    /// </summary>
    public void LoadSavedLevel(LevelData.Data _level)
    {
        // With no save, MakeNewLevel builds and saves a layout, and the recursive call loads it.
        // nowLevel is then set back to the object that was passed in.
        if (PlayerPrefs.GetString("LevelData" + name) == "")
        {

            MakeNewLevel(_level);
            LoadSavedLevel(nowLevel);
            nowLevel = _level;
            return;
        }
        // The saved JSON replaces nowLevel, including its shuffled bottles.
        nowLevel = JsonConvert.DeserializeObject<LevelData.Data>(PlayerPrefs.GetString("LevelData" + name));
        // Recomputes the filled-bottle count from the colours, with the tutorial's extra slot.
        length = 0;
        for (int i = nowLevel.collors.Length - 1; i > -1; i--)
            length += nowLevel.collors[i];
        if (nowLevel.toutorial)
            length++;

        // Colour index of each target. Used after rebuilding to check that every target colour
        // still appears in some saved bottle.
        List<int> poolRemuve = new List<int>();

        bottles.Clear();
        poolBottle.HideAll();
        for (int i = 0; i < length; i++)
        {
            bottles.Add(poolBottle.EmptyObject);
            bottles[i].Init(this, nowLevel.bottles[i].ToArray(), nowLevel.hideSecenderyItem);
        }

        // Empty bottles are not in the saved data, so they are added again here from countFree and
        // booster 2.
        int added = nowLevel.countFree + (booster_02 ? 1 : 0);

        for (int i = 0; i < added; i++)
        {
            AddEmptyBottle();
        }

        poolTargetShower.HideAll();

        if (nowLevel.haveTarget)
        {
            targets = new Target[nowLevel.targets.Length];
            for (int i = 0; i < nowLevel.targets.Length; i++)
                for (int j = 0; j < nowLevel.collors.Length; j++)
                    if (nowLevel.targets[i] == j)
                    {
                        targets[i] = new Target()
                        {
                            isDone = false,
                            shower = poolTargetShower.EmptyObject,
                            target = new LevelData.Target()
                            {
                                spr = config.sprites[j],
                                count = nowLevel.collors[j]
                            }
                        };
                        targets[i].shower.Show(targets[i].target);
                        poolRemuve.Add(j);
                    }
        }

        Sort(true);

        // Each target colour is struck off once when any saved bottle contains it. For example,
        // targets [1, 3] with no item of colour 3 leaves [3], which logs False Load and generates
        // a new layout over the loaded one.
        for (int i = 0; i < nowLevel.bottles.Length; i++)
        {
            for (int j = 0; j < nowLevel.bottles[i].Count && poolRemuve.Count > 0; j++)
            {
                int k = poolRemuve.IndexOf(nowLevel.bottles[i][j]);
                if (k != -1)
                    poolRemuve.RemoveAt(k);
            }
        }

        if (poolRemuve.Count == 0)
            print("----------True Load-------------");
        else
        {
            print("----------False Load------------");
            MakeNewLevel(nowLevel);
        }

        InitProgresBar();
    }

    public void Restart()
    {
        // Loads the saved layout, so a restart repeats the same shuffle.
        LoadSavedLevel(nowLevel);
    }

    public void ChekEndLevel()
    {
        // A targeted level is won when every target isDone. Any other level is won when each
        // bottle is empty or isEnd.
        bool iswin = true;

        if (nowLevel.haveTarget)
        {
            for (int i = 0, lenght = targets.Length; i < lenght; i++)
                if (targets[i].isDone == false)
                    iswin = false;
        }
        else
        {
            for (int i = 0; i < bottles.Count; i++)
                if (!bottles[i].isEmpty && !bottles[i].isEnd)
                    iswin = false;
        }

        if (iswin)
        {
            // Play stops at once, so the timer can't run out during the delay before the win.
            isplaying = false;
            StartCoroutine(Win());
        }
    }

    public IEnumerator Win()
    {
        // The win callback fires 0.75 seconds after the end is detected.
        yield return new WaitForSeconds(0.75f);
        if (win != null)
            win();
    }

    public void Hide()
    {
        poolBottle.HideAll();
    }

    #region PROGRESS BAR
    /// <summary>
    /// firstValue is the number of matching neighbour pairs at the start, fullProgress the count
    /// when all filled bottles are complete, and nowProges and targetproges are the start and end
    /// of the current bar animation.
    /// </summary>
    int firstValue;
    int fullProgress;
    int targetproges;
    int nowProges;

    public void InitProgresBar()
    {
        firstValue = targetproges = nowProges = 0;

        // Only filled bottles count. For example, capecity 5 with 8 bottles, countFree 2 and no
        // booster gives 4 × 6 = 24.
        fullProgress = (capecity - 1) * (length - nowLevel.countFree - (booster_02 ? 1 : 0));

        // Counts pairs from the stored layout, so pairs the bottles start with do not count as
        // progress.
        for (int i = 0; i < nowLevel.bottles.Length; i++)
            for (int j = 0; j < nowLevel.bottles[i].Count - 1; j++)
                if (nowLevel.bottles[i][j] == nowLevel.bottles[i][j + 1])
                {
                    print(i + "_" + j + "--->" + bottles[i].stack[j] + "==" + bottles[i].stack[j + 1]);
                    firstValue++;
                }
        // The tutorial's bottle of three starts with 2 pairs, so one more matching item fills the
        // bar.
        if (nowLevel.toutorial)
        {
            fullProgress = 3;
            firstValue = 2;
        }
        hud.progressBar.Init(reward);

        hud.progressBar.UpdateValue(0);

        print("*" + fullProgress + "_" + firstValue);
    }

    public void UpdateProgresBar()
    {
        // Counts current pairs minus the starting pairs and starts a new bar animation from the
        // previous target to this value.
        int progress = -firstValue;
        for (int i = 0; i < bottles.Count; i++)
            for (int j = 0; j < bottles[i].stack.Count - 1; j++)
                if (bottles[i].stack[j] == bottles[i].stack[j + 1])
                    progress++;

        nowProges = targetproges;
        targetproges = progress;
        timerShower = 0;
    }

    float timerShower;
    public void UpdateShowProgesBar()
    {
        // timerShower runs from 0 past 1 over fixed steps; Mathf.Lerp clamps at 1. The value is a
        // percentage of the range fullProgress - firstValue. For example, a range of 20 with a
        // target of 10 shows 50.
        if (timerShower <= 1)
        {
            timerShower += Time.fixedDeltaTime;
            hud.progressBar.UpdateValue(Mathf.Lerp(nowProges, targetproges, timerShower) * 100 / (fullProgress - firstValue));
            // The end check runs only when the animated value lands exactly on 100.
            if (Mathf.Lerp(nowProges, targetproges, timerShower) * 100 / (fullProgress - firstValue) == 100)
                ChekEndLevel();
        }
    }
    #endregion

    #region Booster
    [HideInInspector] public bool booster_01;
    [HideInInspector] public bool booster_02;

    /// <summary>
    /// The flags are read when bottles are built or loaded, in InitProgresBar and in Play. Each
    /// chosen booster is reported to analytics.
    /// </summary>
    public void SetBooster(bool _booster_01, bool _booster_02)
    {
        booster_01 = _booster_01;
        booster_02 = _booster_02;

        if (booster_01)
        {
            GameAnalytics.NewDesignEvent("Booster:Booster_01" + ":" + nowLevel.name);
        }
        if (booster_02)
        {
            GameAnalytics.NewDesignEvent("Booster:Booster_02" + ":" + nowLevel.name);
        }
    }
    #endregion

    #region PowerUpRewarded
    public void PowerUp_01_AddBottle()
    {
        // The new empty bottle appears at once, and Sort lays out the grid again to fit it.
        AddEmptyBottle();

        Sort(true);

        GameAnalytics.NewDesignEvent("PowerUp" + ":" + "AddBottle" + ":" + nowLevel.name);
    }
    public void PowerUp_02_FreezeTime()
    {
        // Resetting timerFreez makes a second use restart the full freeze time.
        freezeTime = true;
        timerFreez = 0;

        hud.SetFreezTime(freezeTime);

        GameAnalytics.NewDesignEvent("PowerUp" + ":" + "FreezeTime" + ":" + nowLevel.name);
    }
    #endregion

    #region Vibration
    public void Vibrate(int _value)
    {
        // 1, 2 and 3 map to three Android haptic constants; any other value does nothing.
        switch (_value)
        {
            case 1:
                HapticFeedback.PerformHapticFeedback(HapticFeedbackConstants.CLOCK_TICK);
                break;
            case 2:
                HapticFeedback.PerformHapticFeedback(HapticFeedbackConstants.CONFIRM);
                break;
            case 3:
                HapticFeedback.PerformHapticFeedback(HapticFeedbackConstants.VIRTUAL_KEY);
                break;
        }
    }
    #endregion

    /// <summary>
    /// Links a goal (a colour sprite and the number of completed bottles still needed) to its HUD
    /// shower.
    /// </summary>
    [System.Serializable]
    public class Target
    {
        public bool isDone;
        public LevelData.Target target;
        public TargetShower shower;

        /// <summary>
        /// -> استفاده از نظر چنانچه برابر تارگت باشد. <-
        /// </summary>
        internal bool Use(Sprite _clr)
        {
            // When the sprite matches, lowers the count and updates the shower. At 0 it marks the
            // target done and completes the shower. Returns whether the sprite matched.
            if (isDone)
                return false;

            if (_clr == target.spr)
            {
                target.count--;

                shower.UpdateValue(target);

                if (target.count == 0)
                {
                    isDone = true;
                    shower.Complete();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// -> چک میکند که برابر تارگت باشد یا خیر. <-
        /// </summary>
        internal bool Chek(Sprite _clr)
        {
            // Matches without lowering the count. AddRewardBottle calls it before the animation,
            // and Use lowers the count only when the animation ends.
            if (isDone)
                return false;

            if (_clr == target.spr)
            {
                if (target.count == 0)
                    isDone = true;

                return true;
            }

            return false;
        }
    }
}
