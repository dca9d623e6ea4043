/*
 * Plays the game through Host, Engine and Program.Command. A test starts a scene, clicks objects
 * by name, advances time with Engine.Run or Engine.Frame, then checks texts, currency counts,
 * saved state and the console output gathered in Host.log. Host.Start(false) restarts while
 * keeping what the last run saved, so tests can check that state survives. The login test runs the
 * stub GameServer as a separate dotnet process on a free loopback port.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Dalsaza.SpecialData.Language;
using Dalsaza.system.Language;
using Dalsaza.system.Spiner;
using MyketPlugin;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using UnityEngine;
using Xunit;
using static Dalsaza.system.Currency.CurrencyManager;

public class FeatureTests
{
    [Fact]
    public void TheShopSellsOnlyPaidPurchasesAndRestoresUnconsumedOnes()
    {
        Scene scene = Host.Start();
        Host.Click("shop");
        Assert.Equal("49 تومن", Host.Text("buy_coins_small"));
        Assert.True(scene.shop.items[1].item.bestselling.activeSelf);
        Assert.False(scene.shop.items[0].item.countRewardTxt[1].gameObject.activeSelf);
        Assert.Contains("Analytics design: CafeBazaar", Host.log.ToString());
        // No payment has been recorded for buy_coins_small, so the click and a run of frames leave
        // the coin count at 0.
        Host.Click("buy_coins_small");
        Engine.Run(1);
        Assert.Equal(0, Host.Count(CurrencyName.Coin));

        // Recording the payment first lets this purchase go through: 1000 coins and 3 of
        // PowerUp_01 arrive after the run.
        MyketIAB.RecordPaid("coins_big");
        Host.Click("buy_coins_big");
        Assert.Equal(6 + 1, UnityEngine.Object.FindObjectsByType<UnityEngine.UI.Image>().FindAll(i => i.name == "flying").Count);
        Engine.Run(1);
        Assert.Equal(1000, Host.Count(CurrencyName.Coin));
        Assert.Equal(3, Host.Count(CurrencyName.PowerUp_01));

        // This payment is recorded but nothing is clicked. Reopening the shop restores it, taking
        // PowerUp_01 from 3 to 8, so it adds 5 of those, and giving 5 of PowerUp_02.
        MyketIAB.RecordPaid("powerups");
        Host.Click("shop_back");
        Assert.Null(GameObject.Find("Shop"));
        Assert.Contains("Myket: unbound", Host.log.ToString());
        Host.Click("shop");
        Engine.Run(1);
        Assert.Equal(8, Host.Count(CurrencyName.PowerUp_01));
        Assert.Equal(5, Host.Count(CurrencyName.PowerUp_02));
    }

    [Fact]
    public void TheEventOpensAfterTheTutorialAndWaitsForItsTimerAfterAPlay()
    {
        Host.Start();
        Assert.Null(GameObject.Find("event"));
        // Marks the tutorial done and cuts the event timer to one second for the started scene, so
        // the event button exists and its wait can be slept through.
        Action<Scene> setup = s =>
        {
            PlayerPrefs.SetInt("TutorialState", 1);
            s.customEvent.timer.duration = 1;
        };
        Scene scene = Host.Start(_setup: setup);
        CustomEvent ev = scene.customEvent;
        Host.Click("event");
        Assert.Equal("20", Host.Text("event_reward"));
        Assert.Equal("رایگان", Host.Text("event_play"));
        Host.Click("event_play");
        Assert.StartsWith("Event", ev.gamePlay.nowLevel.name);
        Assert.Null(GameObject.Find("powerup1"));
        Assert.Equal(CustomEvent.State.Wait, ev.state);
        Engine.Run(46);
        Host.Click("over_ad");
        Engine.Run(1);
        Assert.Equal(10, Host.Count(CurrencyName.Coin));
        Assert.StartsWith("00:00:0", Host.Text("event"));

        scene = Host.Start(false, setup);
        Assert.Equal(CustomEvent.State.Wait, scene.customEvent.state);
        // Only one 1/60 frame passes, so the one-second wait can end only by the clock; sleeping
        // 1.1 s covers it.
        Thread.Sleep(1100);
        Engine.Frame(1 / 60f);
        Assert.Equal("آماده", Host.Text("event"));
        Host.Click("event");
        Host.Click("event_play");
        scene.customEvent.gamePlay.StartCoroutine(scene.customEvent.gamePlay.Win());
        Engine.Run(1);
        Host.Click("win_close");
        Engine.Run(1);
        // The 30 is the earlier 10 plus the 20 that event_reward showed.
        Assert.Equal(30, Host.Count(CurrencyName.Coin));

        Host.Click("play");
        Host.Tap(scene.level.gamePlay, 1, 0);
        Engine.Run(2);
        Assert.Equal(1, scene.level.indexLevel);
    }

    [Fact]
    public void ASpinnerItemShowsItsRewardUntilClaimed()
    {
        Scene scene = Host.Start();
        scene.customEvent.Show();
        var item = UnityEngine.Object.FindAnyObjectByType<ItemSpiner>();
        item.Show();
        Assert.Equal("50", Host.Text("spin_count"));
        Assert.Equal("coin", item.icon_img.sprite.name);
        Assert.Null(GameObject.Find("claimed"));
        // The claim is saved: after Host.Start(false) the item shows claimed instead of its count,
        // and ResetData brings the unclaimed view back.
        item.Claim();
        Host.Start(false).customEvent.Show();
        item = UnityEngine.Object.FindAnyObjectByType<ItemSpiner>();
        item.Show();
        Assert.NotNull(GameObject.Find("claimed"));
        Assert.Null(GameObject.Find("spin_count"));
        item.ResetData();
        item.Show();
        Assert.Null(GameObject.Find("claimed"));
    }

    [Fact]
    public void TextsComeFromTheSavedLanguageByTheirCodes()
    {
        Host.Start();
        Assert.Equal("مرتب سازی رنگ", Host.Text("title"));
        var title = GameObject.Find("title").GetComponent<RTLTMPro.RTLTextMeshPro>();
        Assert.Equal("Vazir outline", title.fontMaterial.name);
        LanguageMainData data = LanguageController.Instance.data;
        Assert.Equal("فروشگاه", data.GetString(Default.Shop));
        // Changes the loaded language data in memory. ShowValue reads it again, so the new text
        // shows without a restart.
        data.SetString(Default.Play, "Go");
        GameObject.Find("play").GetComponent<LanguageShower>().ShowValue();
        Assert.Equal("Go", Host.Text("play"));
        Program.Command("menu title Print UniCode");
        Assert.Contains("_\\u0645", Host.log.ToString());

        Host.Start(_setup: s => PlayerPrefs.SetFloat("Language", 1));
        Assert.Equal("Colour Sort", Host.Text("title"));
        Assert.Equal("Roboto", GameObject.Find("title").GetComponent<RTLTMPro.RTLTextMeshPro>().font.name);
    }

    [Fact]
    public void TheGuestLoginSavesATokenOnceAndFailsSoftly()
    {
        // Binding to port 0 makes the system pick a free port, which is read and then released for
        // the server.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        main.GameCenter.url_Main = "http://127.0.0.1:" + port + "/";
        // The server folder is found by swapping tests/bin for stubs/GameServer/bin in this test's
        // own output path, so both builds must share the rest of that path.
        var server = Process.Start(new ProcessStartInfo("dotnet", "GameServer.dll --urls " + main.GameCenter.url_Main) { WorkingDirectory = AppContext.BaseDirectory.Replace(Path.Combine("tests", "bin"), Path.Combine("stubs", "GameServer", "bin")), RedirectStandardOutput = true });
        try
        {
            for (int i = 0; i < 100 && !Connects(port); i++)
                Thread.Sleep(200);
            Host.Start(_login: true);
            // Each round sleeps 50 ms and runs one frame, up to 200 rounds or 10 s, until loading
            // ends.
            for (int i = 0; i < 200 && main.GameCenter.loading; i++)
            {
                Thread.Sleep(50);
                Engine.Frame(1 / 60f);
            }
            string key = main.GameCenter.key;
            Assert.NotEqual("", key);
            Assert.Contains("successful", Host.log.ToString());
            Host.Start(false);
            Assert.False(main.GameCenter.loading);

            var post = new Dalsaza.Tool.Request.Post();
            // An empty device_id must be refused with failed. Send is an enumerator, driven by
            // hand here until it ends.
            var send = post.Send(main.GameCenter.url_Main + "auth/login/guest", "{\"device_id\":\"\",\"game_id\":\"1\"}", "");
            while (send.MoveNext())
                Thread.Sleep(20);
            Assert.Contains("failed", post.result);
        }
        finally
        {
            // Killing in finally stops the server even when an assertion fails.
            server.Kill();
            server.WaitForExit();
        }
        // The server is stopped now, so this login fails. The loop checks that it ends within 100
        // rounds of 50 ms, 5 s, rather than hanging.
        Host.Start(_login: true);
        for (int i = 0; i < 100 && main.GameCenter.loading; i++)
        {
            Thread.Sleep(50);
            Engine.Frame(1 / 60f);
        }
        Assert.False(main.GameCenter.loading);
        Assert.Contains("Post " + main.GameCenter.url_Main, Host.log.ToString());
        Assert.Equal("", main.GameCenter.key);
    }

    static bool Connects(int _port)
    {
        try
        {
            using var client = new TcpClient("127.0.0.1", _port);
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    [Fact]
    public void TheGridPlacesChildrenByItsRowRules()
    {
        Assert.Equal(1.25f, Grid(3, 2).x);
        Assert.Equal(new Vector3(-2.5f, -0.625f), Grid(7, 5));
        Assert.Equal(-1.25f, Grid(17, 12).y, 4);
        Assert.Equal(-2.7083f, Grid(17, 12).x, 4);
        Assert.Equal(1.6111f, Grid(25, 24).x, 4);
        // A lone inactive child keeps its preset (9, 9), so the sort leaves inactive children
        // alone.
        Assert.Equal(new Vector3(9, 9), Grid(1, 0, 0));
        // With child 1 of 4 inactive, child 3 lands at x 1.25, the same as child 2 of 3, so
        // inactive children take no slot.
        Assert.Equal(1.25f, Grid(4, 3, 1).x);
    }

    /// <summary>
    /// Builds a fresh scene whose children start at (9, 9), so an unmoved child shows, with
    /// optionally one inactive. It then runs Sort from the menu and returns one child's local
    /// position.
    /// </summary>
    static Vector3 Grid(int _children, int _child, int _inactive = -1)
    {
        Engine.Reset();
        var grid = new GameObject("grid").AddComponent<SortingItem>();
        for (int i = 0; i < _children; i++)
        {
            var child = new GameObject("child");
            child.transform.SetParent(grid.transform);
            child.transform.localPosition = new Vector3(9, 9);
            child.SetActive(i != _inactive);
        }
        Program.Command("menu grid -> Sort");
        return grid.transform.GetChild(_child).localPosition;
    }

    [Fact]
    public void IconsAreFramedCapturedWithATransparentBackgroundAndSaved()
    {
        Engine.Reset();
        Host.log = new StringWriter();
        Console.SetOut(Host.log);
        Application.dataPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Scene.BuildIcons().SetActive(true);
        Engine.Run(8);
        Assert.Contains("Done", Host.log.ToString());
        var shoot = UnityEngine.Object.FindAnyObjectByType<ScreenShoot>();
        Assert.Equal(9, shoot.camera2.orthographicSize);
        Assert.Equal(10, shoot.renderCamera.transform.position.x);
        Program.Command("menu ScreenShoot Capture Single By Name");
        foreach (string name in new[] { "cube", "wide", "tall", "single" })
        {
            using var image = SixLabors.ImageSharp.Image.Load<Rgba32>(Application.dataPath + "/ScreenShots/Icon/" + name + ".png");
            // For each of the four icons, the pixel at (16, 16) must be opaque orange and the
            // corner fully transparent.
            Assert.Equal(new Rgba32(255, 128, 0, 255), image[16, 16]);
            Assert.Equal(0, image[0, 0].A);
        }
    }
}
