/*
 * Test helpers that start the game's scene and drive it the way a player would. Start builds a run
 * and advances one frame. Layout, passed to Start as setup, writes a saved level layout before the
 * scene starts. Click, Tap and the lookups then act on the built scene, and each action advances
 * one frame. The log and the PlayerPrefs file path are static, so tests cannot run in parallel.
 */
using System;
using System.IO;
using CodeStage.AntiCheat.Storage;
using Dalsaza.system.Currency;
using Newtonsoft.Json;
using RTLTMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scene as the program does, and plays it.</summary>
static class Host
{
    /// <summary>
    /// Captures console output of the current run only, so tests can search it for lines such as
    /// "Vibrate: 4".
    /// </summary>
    public static StringWriter log;

    /// <summary>A new run of the game: fresh clears the saved data, else a restart keeps it.</summary>
    public static Scene Start(bool _fresh = true, Action<Scene> _setup = null, bool _login = false)
    {
        Engine.Reset();
        if (_fresh)
        {
            // A unique temp file per fresh run means no earlier test's data is seen; with _fresh
            // false the previous path stays, so the last run's saves carry over.
            PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            if (!_login)
                main.GameCenter.key = "saved";
        }
        log = new StringWriter();
        Console.SetOut(log);
        Scene scene = Scene.Build();
        // Setup runs before the root is activated and before the first frame, so anything it
        // writes is in place when the scene starts.
        _setup?.Invoke(scene);
        scene.root.SetActive(true);
        Engine.Frame(1 / 60f);
        return scene;
    }

    /// <summary>The layout that an earlier run saved for the level at that index.</summary>
    public static void Layout(Scene _scene, int _level, params int[][] _bottles)
    {
        ObscuredPrefs.SetInt("Level", _level);
        PlayerPrefs.SetInt("ResetGame2", 0);
        // The JSON round trip gives a separate copy of the generated level, so replacing its
        // bottles leaves the object LastLevel returned untouched.
        var data = JsonConvert.DeserializeObject<LevelData.Data>(JsonConvert.SerializeObject(_scene.level.LastLevel()));
        data.bottles = Array.ConvertAll(_bottles, b => new System.Collections.Generic.List<int>(b));
        PlayerPrefs.SetString("LevelDataLevelPlay", JsonConvert.SerializeObject(data));
    }

    public static void Click(string _name)
    {
        // Passing the name as the message makes a failed press report which button it was.
        Assert.True(Engine.Press(GameObject.Find(_name).GetComponent<Button>()), _name);
        Engine.Frame(1 / 60f);
    }

    /// <summary>
    /// Each index is one tap followed by one frame, so Tap(play, 0, 3) selects bottle 0 and then
    /// pours into bottle 3.
    /// </summary>
    public static void Tap(GamePlay _gamePlay, params int[] _bottles)
    {
        foreach (int i in _bottles)
        {
            Engine.Tap(_gamePlay.bottles[i].transform.position);
            Engine.Frame(1 / 60f);
        }
    }

    public static string Text(string _name) => GameObject.Find(_name).GetComponent<RTLTextMeshPro>().text;

    public static int Count(CurrencyManager.CurrencyName _name) => CurrencyManager.Instance.GetCount(_name);

    /// <summary>
    /// This writes the stored value directly, so the tests call it from Start's setup, before the
    /// scene starts.
    /// </summary>
    public static void Give(CurrencyManager.CurrencyName _name, int _count) => ObscuredPrefs.SetInt("Currency" + _name, _count);
}
