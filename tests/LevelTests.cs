/*
 * Each test starts a fresh run through Host, may seed a saved layout, then clicks buttons, taps
 * bottles and advances time with Engine.Run. It then asserts on bottle stacks, the timer, page
 * objects, label text and currency counts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Dalsaza.system.Currency.CurrencyManager;

public class LevelTests
{
    /// <summary>
    /// The last entry of each array is the top. Sorting takes three pours: 0→3 leaves bottle 0 as
    /// 0,0,0; 1→0 fills bottle 0 and leaves 1,1,1; and 3→1 completes bottle 1.
    /// </summary>
    static readonly int[][] twoPoursFromSorted = { new[] { 0, 0, 0, 1 }, new[] { 1, 1, 1, 0 }, new[] { 2, 2, 2, 2 }, new int[0], new int[0] };

    [Fact]
    public void TheTutorialIsPlayedByTapsToAWin()
    {
        Scene scene = Host.Start();
        Host.Click("play");
        GamePlay play = scene.level.gamePlay;
        Assert.Equal("Tutorial", play.nowLevel.name);
        Assert.Equal(-0.625f, play.bottles[0].transform.position.x);
        // This leaves about 1.2 seconds on the clock before the winning pour.
        Engine.Run(play.timer - 1.2f);
        // Bottle 1 holds 0,0,0 and bottle 0 holds 0, so one pour completes bottle 0.
        Host.Tap(play, 1, 0);
        Assert.True(play.bottles[0].isEnd);
        Engine.Run(2);
        // Two more seconds would pass the remaining 1.2, so the missing game-over page shows that
        // finishing stops the timer.
        Assert.Null(GameObject.Find("GameOverPage"));
        Assert.Equal("10", Host.Text("win_reward"));
        Host.Click("win_close");
        Engine.Run(1);
        Assert.Equal(10, Host.Count(CurrencyName.Coin));
        Assert.Equal(1, scene.level.indexLevel);
        Assert.Equal(1, GameManager.energySystem.hp);
        Assert.NotNull(GameObject.Find("play"));
        Assert.Null(GameObject.Find("LevelPlay"));
    }

    [Fact]
    public void APourTakesTheTopRunAsFarAsThereIsRoomAndARefusedOneShakes()
    {
        Scene scene = Host.Start(_setup: s => Host.Layout(s, 1, new[] { 0, 1, 1, 1 }, new[] { 2, 2, 1 }, new[] { 0, 0, 0, 2 }, new int[0], new int[0]));
        Host.Click("play");
        GamePlay play = scene.level.gamePlay;
        // Tapping an empty bottle selects nothing.
        Host.Tap(play, 4);
        Assert.Equal(GamePlay.State.Idle, play.state);
        // Tapping the same bottle twice drops the selection.
        Host.Tap(play, 0, 0);
        Assert.Equal(GamePlay.State.Idle, play.state);
        // Bottle 1 has room for one unit, so only one of the three 1s moves.
        Host.Tap(play, 0, 1);
        Assert.Equal(new[] { 0, 1, 1 }, play.bottles[0].stack);
        Assert.Equal(new[] { 2, 2, 1, 1 }, play.bottles[1].stack);
        // Bottle 2 is full, so the pour is refused and bottle 0 keeps its stack.
        Host.Tap(play, 0, 2);
        Assert.Equal(new[] { 0, 1, 1 }, play.bottles[0].stack);
        Assert.Contains("Vibrate: 4", Host.log.ToString());
        Assert.Contains("Sound: false_select", Host.log.ToString());
        // An empty bottle takes the whole remaining run of two 1s.
        Host.Tap(play, 0, 3);
        Assert.Equal(new[] { 0 }, play.bottles[0].stack);
        Assert.Equal(new[] { 1, 1 }, play.bottles[3].stack);
    }

    [Fact]
    public void FinishedBottlesFlyToTheTargetsThatDecideTheWin()
    {
        Scene scene = Host.Start(_setup: s => Host.Layout(s, 2, twoPoursFromSorted));
        Host.Click("play");
        GamePlay play = scene.level.gamePlay;
        Assert.Equal("Targets", play.nowLevel.name);
        Host.Tap(play, 0, 3);
        Host.Tap(play, 1, 0);
        // A completed bottle is hidden at once. Its target counts as done after about a second.
        Assert.False(play.bottles[0].gameObject.activeSelf);
        Engine.Run(1.1f);
        Assert.True(play.targets[0].isDone);
        // One of two targets done shows as 50%, and the win waits for the rest.
        Assert.Equal("50%", Host.Text("progress"));
        Assert.Null(GameObject.Find("WinPage"));
        Host.Tap(play, 3, 1);
        Engine.Run(2);
        Assert.True(play.targets[1].isDone);
        Host.Click("win_ad");
        Engine.Run(1);
        Assert.Equal(20, Host.Count(CurrencyName.Coin));
    }

    [Fact]
    public void WhenTimeRunsOutAnAdGivesMoreTimeAndClosingTakesTheReward()
    {
        Scene scene = Host.Start(_setup: s => Host.Layout(s, 1, twoPoursFromSorted));
        Host.Click("play");
        GamePlay play = scene.level.gamePlay;
        // Sixty-one seconds outlasts the level-1 clock of about 60 seconds seen in the booster
        // test.
        Engine.Run(61);
        Assert.False(play.isplaying);
        Host.Click("over_ad");
        Assert.True(play.isplaying);
        // The ad restores about 30 seconds, less the frame the click advanced.
        Assert.InRange(play.timer, 29, 30);
        Engine.Run(31);
        Host.Click("over_close");
        Engine.Run(1);
        Assert.Equal(2, Host.Count(CurrencyName.Coin));
        Assert.NotNull(GameObject.Find("play"));
    }

    [Fact]
    public void PauseStopsTheTimerAndTapsAndResumeGoesOn()
    {
        Scene scene = Host.Start(_setup: s => Host.Layout(s, 1, twoPoursFromSorted));
        Host.Click("play");
        GamePlay play = scene.level.gamePlay;
        Engine.Run(5);
        Host.Click("pause");
        float timer = play.timer;
        Engine.Run(10);
        Host.Tap(play, 0, 3);
        // Neither the timer nor taps act while paused.
        Assert.Equal(timer, play.timer);
        Assert.Empty(play.bottles[3].stack);
        Host.Click("resume");
        Engine.Run(1);
        // The range allows about 0.1 seconds for frame steps around one second of play.
        Assert.InRange(play.timer, timer - 1.1f, timer - 0.9f);
        Host.Tap(play, 0, 3);
        Assert.Equal(new[] { 1 }, play.bottles[3].stack);
    }

    [Fact]
    public void LevelsAreGeneratedSavedRestoredAndCycled()
    {
        Scene scene = Host.Start();
        var names = new List<string>();
        for (int i = 0; i < 6; i++)
        {
            scene.level.indexLevel = i;
            names.Add(scene.level.LastLevel().name);
        }
        // After index 3 the names alternate between the levels at indices 2 and 3.
        Assert.Equal(new[] { "Tutorial", "Level 2", "Targets", "Level 4", "Targets", "Level 4" }, names);

        scene.level.indexLevel = 3;
        Host.Click("play");
        GamePlay play = scene.level.gamePlay;
        Assert.Equal(6, play.bottles.Count);
        var units = new int[4];
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(4, play.bottles[i].stack.Count);
            // No generated full bottle starts as a single color. Four colors with four units each
            // fill the first four bottles.
            Assert.Contains(play.bottles[i].stack, c => c != play.bottles[i].stack[0]);
            play.bottles[i].stack.ForEach(c => units[c]++);
        }
        Assert.Equal(new[] { 4, 4, 4, 4 }, units);
        string saved = PlayerPrefs.GetString("LevelDataLevelPlay");
        var layout = play.bottles.ConvertAll(b => string.Join(",", b.stack));

        Host.Tap(play, 0, 4);
        // Restart returns to the layout saved at level start, not the poured one.
        scene.level.Restart();
        Assert.Equal(layout, play.bottles.ConvertAll(b => string.Join(",", b.stack)));

        // A restart with _fresh false keeps the PlayerPrefs file, so the same layout loads again.
        scene = Host.Start(false);
        Host.Click("play");
        Assert.Equal(layout, scene.level.gamePlay.bottles.ConvertAll(b => string.Join(",", b.stack)));

        scene.level.ResetLevel();
        // ResetLevel stores a new layout in place of the saved one.
        Assert.NotEqual(saved, PlayerPrefs.GetString("LevelDataLevelPlay"));

        scene.level.indexLevel = 0;
        scene.level.ResetLevel();
        scene.level.Restart();
        // The tutorial layout is fixed rather than generated.
        Assert.Equal(new[] { "0", "0,0,0" }, scene.level.gamePlay.bottles.ConvertAll(b => string.Join(",", b.stack)));
    }

    [Fact]
    public void BoostersGiveExtraTimeOnceAndAnExtraBottleForOneLevel()
    {
        Scene scene = Host.Start(_setup: s => Host.Layout(s, 1, twoPoursFromSorted));
        Host.Click("boosters");
        Host.Click("play");
        GamePlay play = scene.level.gamePlay;
        Assert.Equal(6, play.bottles.Count);
        Engine.Run(1);
        // Boosters add one bottle to the usual five and raise the clock from about 60 to about 80
        // seconds.
        Assert.InRange(play.timer, 78.5f, 79.5f);
        Host.Click("pause");
        Host.Click("home");
        Host.Click("play");
        // Going home and playing again drops both boosters.
        Assert.Equal(5, play.bottles.Count);
        Engine.Run(1);
        Assert.InRange(play.timer, 58.5f, 59.5f);
    }

    [Fact]
    public void PowerUpsArePaidWithTheirCountAndBoughtWithCoinsWhenNoneIsLeft()
    {
        Scene scene = Host.Start(_setup: s =>
        {
            Host.Layout(s, 1, twoPoursFromSorted);
            Host.Give(CurrencyName.PowerUp_01, 1);
            Host.Give(CurrencyName.PowerUp_02, 1);
            Host.Give(CurrencyName.Coin, 20);
        });
        Host.Click("play");
        GamePlay play = scene.level.gamePlay;
        Host.Click("powerup1");
        // A held power-up is spent first, adding one bottle.
        Assert.Equal(6, play.bottles.Count);
        Assert.Equal(0, Host.Count(CurrencyName.PowerUp_01));
        Host.Click("powerup1");
        // With none left, the click offers a purchase for 20 coins, which takes the whole balance.
        Assert.Equal("20", Host.Text("buy_price"));
        Host.Click("buy_powerup");
        Assert.Equal(0, Host.Count(CurrencyName.Coin));
        // With no coins left, a one-coin use fails.
        Assert.False(new CurrencyNeeded { type = CurrencyName.Coin, count = 1 }.Use("", ""));
        Host.Click("powerup1");
        Assert.Equal(7, play.bottles.Count);

        Host.Click("powerup2");
        float timer = play.timer;
        Engine.Run(5);
        // The timer stays frozen while the freeze marker is shown.
        Assert.Equal(timer, play.timer);
        Assert.NotNull(GameObject.Find("frozen"));
        Host.Click("powerup2");
        // After the second click, the button no longer responds.
        Assert.False(Engine.Press(GameObject.Find("powerup2").GetComponent<UnityEngine.UI.Button>()));
        Engine.Run(6);
        // Within eleven seconds of the freeze, the clock runs again.
        Assert.True(play.timer < timer);
    }
}
