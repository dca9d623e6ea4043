// What Unity's scene and assets would hold, built in code under an inactive root: objects,
// components, their fields, the pools' prefabs, the Config and the levels.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dalsaza.Client.Sound;
using Dalsaza.SpecialData;
using Dalsaza.SpecialData.Sound;
using Dalsaza.system.Currency;
using Dalsaza.system.Language;
using Dalsaza.system.Server;
using Dalsaza.system.Shop;
using Dalsaza.system.Spiner;
using Dalsaza.system.supersonic;
using Dalsaza.Tool.ObjectPool;
using Dalsaza.Tool.Timer;
using RTLTMPro;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;
using static Dalsaza.system.Currency.CurrencyManager;

/// <summary>
/// Bundles what the host needs after building: the inactive root to activate and the game manager,
/// level manager, event and shop components, all filled in by Build.
/// </summary>
public class Scene
{
    public GameObject root;
    public GameManager manager;
    public LevelManager level;
    public CustomEvent customEvent;
    public ShopManager shop;

    /// <summary>
    /// Inactive holder for pool prefabs, kept outside the root. Build sets it before GamePlay and
    /// the reward shower create their prefabs under it; BuildIcons leaves it unset.
    /// </summary>
    static Transform prefabs;

    /// <summary>
    /// Creates every object and sets every field while the root is inactive, then returns the scene
    /// for the host to activate. The helpers below place each object at a local x and y under its
    /// parent.
    /// </summary>
    public static Scene Build()
    {
        var scene = new Scene { root = new GameObject("Game") };
        // Nothing under the root is active in the hierarchy until the host activates it, so no
        // component runs with half-set fields.
        scene.root.SetActive(false);
        Transform root = scene.root.transform;
        var holder = new GameObject("Prefabs");
        // The holder is never activated or parented to the root, so prefabs stay inactive; pools
        // make their copies under their own parent.
        holder.SetActive(false);
        prefabs = holder.transform;
        Add<Camera>("Camera", root);

        var currency = Add<CurrencyManager>("Currency", root, 0, 5);
        // Five entries in this order; only the first three get a count text, placed at x -2, 0 and
        // 2.
        currency.items = new[]
        {
            new Item { icon = new Sprite("coin"), count_txt = Text("coins", currency.transform, -2, 0) },
            new Item { icon = new Sprite("powerup1"), count_txt = Text("powerups1", currency.transform, 0, 0) },
            new Item { icon = new Sprite("powerup2"), count_txt = Text("powerups2", currency.transform, 2, 0) },
            new Item { icon = new Sprite("time") },
            new Item { icon = new Sprite("bottle") },
        };
        var shower = Add<RewardShower>("RewardShower", root);
        // The flying icon prefab sits under the prefab holder, and the pool makes its copies under
        // the shower.
        shower.poolIcon = Pool(Add<Image>("flying", prefabs), shower.transform);
        var sound = Add<SoundController>("Sound", root);
        // Two sources on one object: effects play as one-shots on the first, while music swaps
        // clips on the second.
        sound.sfxSource = sound.gameObject.AddComponent<AudioSource>();
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        // Clip order must follow the enum values SoundController indexes by: Sfx is FalseSelect,
        // StartLevel, Win, and Audio is Menu, Level.
        sound.sfx = new[] { new AudioClip("false_select"), new AudioClip("start_level"), new AudioClip("win") };
        sound.audios = new[] { new AudioClip("menu_music"), new AudioClip("level_music") };
        var tutorial = Add<TutorialManager>("Tutorial", root, 0, -4);
        string[] hints = { "Tap Play", "Wait", "Tap a bottle, then another to pour", "Well done: next level" };
        tutorial.hints = new GameObject[hints.Length];
        // Each hint text is made at the tutorial's origin, stored as its GameObject and switched
        // off, so all four start hidden.
        for (int i = 0; i < hints.Length; i++)
            (tutorial.hints[i] = Text("hint" + i, tutorial.transform, 0, 0, hints[i]).gameObject).SetActive(false);
        var energy = Add<EnergySystem>("Energy", root, 3, 5);
        // The energy text is on the Energy object itself, not on a child.
        energy.hp_txt = energy.gameObject.AddComponent<RTLTextMeshPro>();

        var config = ScriptableObject.CreateInstance<Config>();
        // Level takes a name, seconds, a colour list, countFree and a tutorial flag. For example,
        // the first starter level is "Tutorial", with 60 seconds, one colour entry, countFree 0
        // and the flag set.
        config.startetLevel = new[] { Level("Tutorial", 60, new[] { 1 }, 0, true), Level("Level 2", 60, new[] { 1, 1, 1 }, 2) };
        // Only "Targets" passes a target list, {0, 1}, so it is the only level with haveTarget
        // true.
        config.levels = new[] { Level("Targets", 90, new[] { 1, 1, 1 }, 2, false, new[] { 0, 1 }), Level("Level 4", 90, new[] { 1, 1, 1, 1 }, 2) };
        config.firstReward = Need(CurrencyName.Coin, 10);
        config.timeExtraBooster = 20;
        config.srExtraTime = Need(CurrencyName.Time, 1);
        // Four bottle rewards, one for each of the four colour sprites below, as Config asks of
        // srBottle.
        config.srBottle = new[] { Need(CurrencyName.Bottle, 1), Need(CurrencyName.Bottle, 1), Need(CurrencyName.Bottle, 1), Need(CurrencyName.Bottle, 1) };
        config.sprites = new[] { new Sprite("red"), new Sprite("green"), new Sprite("blue"), new Sprite("yellow") };
        config.powerUp_01 = Need(CurrencyName.PowerUp_01, 1);
        config.powerUp_02 = Need(CurrencyName.PowerUp_02, 1);
        // One use of either power-up costs 20 coins here; Config.GetItem finds an entry by the
        // power-up's currency type.
        config.items = new[]
        {
            new Config.Item { item = Need(CurrencyName.PowerUp_01, 1), price = Need(CurrencyName.Coin, 20) },
            new Config.Item { item = Need(CurrencyName.PowerUp_02, 1), price = Need(CurrencyName.Coin, 20) },
        };

        scene.level = Add<LevelManager>("LevelManager", root);
        scene.level.config = config;
        scene.level.reward = Need(CurrencyName.Coin, 2);
        // The level play and the event play below are two separate GamePlay objects that share
        // this one config.
        scene.level.gamePlay = GamePlay("LevelPlay", root, config);

        GameObject menu = Make("Menu", root, 0, 1);
        // The title and play texts take their words from a LanguageShower keyed by a Default value
        // rather than a fixed string, which is why the play label starts empty.
        Language(Text("title", menu.transform, 0, 2), Dalsaza.SpecialData.Language.Default.Title, MaterialLanguage.Outline);
        ButtonController play = Button("play", menu.transform, 0, 1, "");
        Language(play.GetComponent<RTLTextMeshPro>(), Dalsaza.SpecialData.Language.Default.Play, MaterialLanguage.Normal);
        ButtonController shopButton = Button("shop", menu.transform, 0, 0, "Shop");
        // This listener goes directly on the UI Button, beside ButtonController's own Click
        // listener, and calls SetBooster(true, true) on the level manager.
        Button("boosters", menu.transform, 0, -1, "Boosters").btn.onClick.AddListener(() => scene.level.SetBooster(true, true));
        ButtonController eventButton = Button("event", menu.transform, 0, -2, "");
        GameObject controls = Make("Controls", root, 0, -5);
        GameObject pause = Make("PausePage", root, 0, 1);
        GameObject eventPage = Make("EventPage", root, 0, -5);

        scene.manager = Add<GameManager>("GameManager", root);
        // The four pages in this array order; all of them are children of the root.
        scene.manager.pages = new[] { menu, controls, pause, eventPage };
        scene.manager.play_btn = play;
        scene.manager.pause_btn = Button("pause", controls.transform, 0, 0, "Pause");
        scene.manager.resume_btn = Button("resume", pause.transform, 0, 0, "Resume");
        scene.manager.home_btn = Button("home", pause.transform, 0, -1, "Home");
        scene.manager.rewardShower_ = shower;
        scene.manager.ads_ = Add<InterstialsManager>("Ads", root);
        scene.manager.energySystem_ = energy;
        scene.manager.level_ = scene.level;
        // The win and game-over pages share the Page layout. Their key prefixes the child names,
        // so "win_close" and "over_ad" are names a click command can find.
        scene.manager.win_ = Page("WinPage", "win", root, "You win");
        scene.manager.gameOver_ = Page("GameOverPage", "over", root, "Time is up");
        scene.manager.userController = scene.manager.gameObject.AddComponent<UserController>();
        // The buy page gets its image on its own object and is left inactive once its children
        // exist.
        var buy = scene.manager.buyPowerUpPage_ = Add<BuyPowerUpPage>("BuyPowerUpPage", root, 0, 1);
        buy.icon = buy.gameObject.AddComponent<Image>();
        buy.price_txt = Text("buy_price", buy.transform, 0, 0);
        buy.buy_btn = Button("buy_powerup", buy.transform, -1, -1, "Buy");
        buy.close_btn = Button("buy_close", buy.transform, 1, -1, "Close");
        buy.gameObject.SetActive(false);

        scene.shop = Add<ShopManager>("Shop", root, 0, 1);
        scene.shop.rialIcon = new Sprite("rial");
        scene.shop.buySpecialItem = true;
        scene.shop.back_btn = Button("shop_back", scene.shop.transform, 0, -3, "Back");
        // Shop items stack at y 2, 0 and -2, with prices 49000, 149000 and 99000. Only coins_big
        // is flagged best seller, and it carries two rewards.
        scene.shop.items = new[]
        {
            ShopItem(scene.shop.transform, "coins_small", 2, 49000, false, Need(CurrencyName.Coin, 100)),
            ShopItem(scene.shop.transform, "coins_big", 0, 149000, true, Need(CurrencyName.Coin, 1000), Need(CurrencyName.PowerUp_01, 3)),
            ShopItem(scene.shop.transform, "powerups", -2, 99000, false, Need(CurrencyName.PowerUp_01, 5), Need(CurrencyName.PowerUp_02, 5)),
        };
        // The shop starts hidden, and the menu's shop button calls its Show.
        scene.shop.gameObject.SetActive(false);
        shopButton.btn.onClick.AddListener(scene.shop.Show);

        CustomEvent ev = scene.customEvent = Add<CustomEvent>("Event", root);
        // The event panel is a separate object under the root, not a child of the Event object;
        // the event's buttons, texts and spin item go under the panel.
        ev.root = Make("EventPanel", root, 0, 1);
        ev.winReward = Need(CurrencyName.Coin, 20);
        ev.loseReward = Need(CurrencyName.Coin, 5);
        ev.gamePlay = GamePlay("EventPlay", root, config);
        // The event has its own two levels, each 45 seconds.
        ev.levelData = new[] { Level("Event 1", 45, new[] { 1, 1, 1 }, 2), Level("Event 2", 45, new[] { 1, 1, 1, 1 }, 2) };
        ev.rewardShower = Shower("event_reward", ev.root.transform, 0, 1);
        ev.play_btn = Button("event_play", ev.root.transform, 0, 0, "");
        // The spin text is the same text component that Button put on the event play button,
        // because Button adds one beside each UI Button.
        ev.spinBtn_txt = ev.play_btn.GetComponent<RTLTextMeshPro>();
        ev.hide_btn = Button("event_close", ev.root.transform, 0, -1, "Close");
        ev.timer_Reset_txt = Text("event_timer", ev.root.transform, 0, -2);
        // Timer keys PlayerPrefs by "Timer" plus its object's name, so this countdown is saved
        // under "TimerEvent"; a different object name starts a fresh countdown.
        ev.timer = ev.gameObject.AddComponent<Timer>();
        // Sfx.Win has value 2, which selects the third effect clip, "win".
        ev.give_Reward = Sfx.Win;
        var item = Add<ItemSpiner>("spin_item", ev.root.transform, 2, 0);
        item.icon_img = item.gameObject.AddComponent<Image>();
        // The claimed mark is a separate child image with its own sprite, apart from the icon on
        // the item object.
        item.compeleted_img = Add<Image>("claimed", item.transform);
        item.compeleted_img.sprite = new Sprite("claimed");
        item.txt_shower = Text("spin_count", item.transform, 0, 0);
        item.package = new CustomEvent.package { name = "coins", reward = Need(CurrencyName.Coin, 50) };
        // The menu's event button also carries the event shower, which gets that button and its
        // text as its timer text.
        var eventShower = eventButton.gameObject.AddComponent<EventBtnShower>();
        eventShower.spiner_btn = eventButton.btn;
        eventShower.timer_txt = eventButton.GetComponent<RTLTextMeshPro>();
        eventShower.customEvent = ev;

        var language = Add<LanguageController>("Language", root);
        language.data = ScriptableObject.CreateInstance<LanguageMainData>();
        // A fresh SaveNumber holds 0, and that value becomes the default when Init reads the saved
        // value from PlayerPrefs.
        language.data.index = new Dalsaza.Tool.Number.Number.SaveNumber();
        // Following Default's rule of category * 1000 + item, Title (0) and Play (1) pick the
        // first two menu words and Shop (1000) picks the first shop word, so both languages must
        // list their words in the same order.
        language.data.datas = new[]
        {
            Words("Vazir", "fa", new[] { "مرتب_سازی_رنگ", "بازی" }, new[] { "فروشگاه" }),
            Words("Roboto", "en", new[] { "Colour_Sort", "Play" }, new[] { "Shop" }),
        };
        return scene;
    }

    /// <summary>The icon capture scene: two orthographic cameras, a render texture and three meshes.</summary>
    public static GameObject BuildIcons()
    {
        // Builds the capture objects inactive and returns the root for the host to activate; the
        // prefab holder stays unset.
        var root = new GameObject("Icons");
        root.SetActive(false);
        var shoot = Add<ScreenShoot>("ScreenShoot", root.transform);
        shoot.renderCamera = Add<Camera>("RenderCamera", root.transform);
        shoot.camera2 = Add<Camera>("Camera2", root.transform);
        // A 32 by 32 texture with a 24-bit depth buffer.
        shoot.renderTexture = new RenderTexture(32, 32, 24);
        // Pixels run row by row, 32 to a row: row is i / 32 and column is i % 32. Rows and columns
        // 9 to 23 are orange, a 15 by 15 square, and the rest are near-black. For example, i = 300
        // is row 9, column 12 and orange, while i = 268 is row 8 and dark.
        for (int i = 0; i < shoot.renderTexture.pixels.Length; i++)
            shoot.renderTexture.pixels[i] = i % 32 > 8 && i % 32 < 24 && i / 32 > 8 && i / 32 < 24 ? new Color(1, 0.5f, 0) : new Color(0.02f, 0.02f, 0.02f);
        string[] names = { "cube", "wide", "tall" };
        shoot.targets = new Transform[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // Targets sit 5 apart on x, at 0, 5 and 10.
            var target = Make(names[i], root.transform, i * 5, 0);
            target.AddComponent<MeshRenderer>();
            // Half-sizes are 1 by 1 for cube, 2 by 1 for wide and 1 by 3 for tall.
            float w = i == 1 ? 2 : 1, h = i == 2 ? 3 : 1;
            // Three vertices whose bounds span 2w by 2h with depth 1; for tall, that is x from -1
            // to 1 and y from -3 to 3.
            target.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(-w, -h), new Vector3(w, h), new Vector3(w, -h, 1) } };
            shoot.targets[i] = target.transform;
        }
        shoot.namePhoto = "single";
        // CreateDirectory does nothing when the ScreenShots/Icon folder already exists.
        Directory.CreateDirectory(Application.dataPath + "/ScreenShots/Icon");
        return root;
    }

    /// <summary>
    /// Builds one playable board under a GamePlay that is left inactive: a bottle pool, plus a HUD
    /// with a timer, a progress bar, target pools and two power-up buttons.
    /// </summary>
    static GamePlay GamePlay(string _name, Transform _root, Config _config)
    {
        var gamePlay = Add<GamePlay>(_name, _root);
        gamePlay.config = _config;
        // Keep capacity no larger than the prefab's four unit renderers, since Bottle.Draw has
        // only items.Length renderers to show the stack with.
        gamePlay.capecity = 4;
        gamePlay.audio = Audio.Level;
        gamePlay.sorting = Add<SortingItem>("Bottles", gamePlay.transform);
        gamePlay.sorting.cellSize = new Vector2(1, 2.5f);
        // Each call makes its own bottle prefab under the shared holder, so the level pool and the
        // event pool never share a prefab.
        var bottle = Add<Bottle>("bottle", prefabs);
        bottle.hidden_spr = new Sprite("hidden");
        bottle.items = new SpriteRenderer[4];
        // Units sit bottom first at y -0.75, -0.25, 0.25 and 0.75, spanning the bottle's default
        // tap height of 2.
        for (int i = 0; i < 4; i++)
            bottle.items[i] = Add<SpriteRenderer>("unit" + i, bottle.transform, 0, -0.75f + i * 0.5f);
        // Bottle copies are made under the sorting object, not under the prefab holder.
        gamePlay.poolBottle = Pool(bottle, gamePlay.sorting.transform);

        HUD hud = gamePlay.hud = Add<HUD>("HUD", gamePlay.transform, 0, 3.5f);
        hud.timer_txt = Text("timer", hud.transform, -2, 0);
        // The timer image sits on the same object as the timer text.
        hud.timer_img = hud.timer_txt.gameObject.AddComponent<Image>();
        hud.timer_img.sprite = new Sprite("clock");
        hud.freeze_obj = Text("frozen", hud.transform, -2, -0.5f, "Frozen").gameObject;
        hud.progressBar = Add<ProgressBar>("progress", hud.transform, 1, 0);
        hud.progressBar.fill_img = hud.progressBar.gameObject.AddComponent<Image>();
        hud.progressBar.fill_img.sprite = new Sprite("bar");
        hud.progressBar.value_txt = hud.progressBar.gameObject.AddComponent<RTLTextMeshPro>();
        hud.progressBar.reward = Shower("progress_reward", hud.progressBar.transform, 1.5f, 0);
        var target = Add<TargetShower>("target", prefabs);
        target.icon = target.gameObject.AddComponent<Image>();
        target.count_txt = Text("count", target.transform, 0, 0);
        target.done_obj = Text("done", target.transform, 0, 0, "Done").gameObject;
        Transform targets = Make("Targets", hud.transform, 0, -1).transform;
        // The two pools share one prefab and one parent, but each keeps its own item list, so each
        // reuses only the copies it made itself.
        hud.poolTarget = Pool(target, targets);
        gamePlay.poolTargetShower = Pool(target, targets);
        // Both power-ups sit at y -7 under the HUD, which is itself at y 3.5, so they end up at
        // -3.5 within the GamePlay.
        hud.powerUp_01 = PowerUp("powerup1", hud.transform, -1, -7, true);
        hud.powerUp_02 = PowerUp("powerup2", hud.transform, 1, -7, false);
        gamePlay.gameObject.SetActive(false);
        return gamePlay;
    }

    /// <summary>
    /// Makes a button labelled with its name and adds the power-up shower to the same object; the
    /// price starts as an empty CurrencyNeeded.
    /// </summary>
    static PowerUpShower PowerUp(string _name, Transform _parent, float _x, float _y, bool _allowBuy)
    {
        ButtonController button = Button(_name, _parent, _x, _y, _name);
        var powerUp = button.gameObject.AddComponent<PowerUpShower>();
        powerUp.use_btn = button;
        powerUp.allowBuy = _allowBuy;
        powerUp.price = new CurrencyNeeded();
        return powerUp;
    }

    /// <summary>
    /// A reward page with its title on the page object itself. Child names come from the key:
    /// "over" gives over_reward, over_close and over_ad.
    /// </summary>
    static RewardPage Page(string _name, string _key, Transform _root, string _title)
    {
        var page = Add<RewardPage>(_name, _root, 0, 1);
        page.gameObject.AddComponent<RTLTextMeshPro>().text = _title;
        page.reward = Shower(_key + "_reward", page.transform, 0, 0);
        page.close_btn = Button(_key + "_close", page.transform, -1, -1, "Close");
        page.ad_btn = Button(_key + "_ad", page.transform, 1, -1, "Watch ad");
        page.gameObject.SetActive(false);
        return page;
    }

    /// <summary>
    /// Makes the on-screen item at x 0 and the given y. It returns the shop entry that ties the id,
    /// a sprite named after the id, the price, the rewards and the best-seller flag to that item.
    /// </summary>
    static ShopManager.Item ShopItem(Transform _shop, string _id, float _y, float _price, bool _best, params CurrencyNeeded[] _reward)
    {
        var item = Add<ItemShopController>(_id, _shop, 0, _y);
        item.icon = item.gameObject.AddComponent<Image>();
        // The buy button starts without a label; priceTxt is that button's own text.
        item.buyBtn = Button("buy_" + _id, item.transform, 2, 0, "");
        item.priceTxt = item.buyBtn.GetComponent<RTLTextMeshPro>();
        item.iconMoney_img = Add<Image>("money", item.buyBtn.transform);
        item.bestselling = Text("best", item.transform, 0, 0.5f, "Best seller").gameObject;
        // Two reward slots at x -2 and -1, as many as the longest reward list passed here.
        item.countRewardTxt = new ItemSubShowerShop[2];
        for (int i = 0; i < 2; i++)
        {
            item.countRewardTxt[i] = Add<ItemSubShowerShop>("reward" + i, item.transform, -2 + i, 0);
            item.countRewardTxt[i].icon = item.countRewardTxt[i].gameObject.AddComponent<Image>();
            item.countRewardTxt[i].count_txt = item.countRewardTxt[i].gameObject.AddComponent<RTLTextMeshPro>();
        }
        return new ShopManager.Item { name = _id, icon = new Sprite(_id), price = _price, reward = _reward, item = item, Bestselling = _best };
    }

    /// <summary>
    /// Builds one language: a font asset named after the font, then materials in MaterialLanguage
    /// order, Normal before Outline.
    /// </summary>
    static LanguageData Words(string _font, string _name, string[] _menu, string[] _shop)
    {
        var data = ScriptableObject.CreateInstance<LanguageData>();
        data.font = ScriptableObject.CreateInstance<TMP_FontAsset>();
        data.font.name = _font;
        data.materials = new List<LanguageData.Font>
        {
            new LanguageData.Font { material = new Material(_font + " normal") },
            new LanguageData.Font { material = new Material(_font + " outline") },
        };
        // Category order fixes the thousands part of a Default word: menu is 0 and shop is 1.
        data.categories = new List<LanguageData.Category>
        {
            new LanguageData.Category { name = "menu", words = _menu.Select(w => new Data { value = w }).ToList() },
            new LanguageData.Category { name = "shop", words = _shop.Select(w => new Data { value = w }).ToList() },
        };
        return data;
    }

    /// <summary>
    /// Adds a LanguageShower beside the given text and points it at that text, a Default word and a
    /// material index.
    /// </summary>
    static void Language(RTLTextMeshPro _text, Dalsaza.SpecialData.Language.Default _type, MaterialLanguage _material)
    {
        var shower = _text.gameObject.AddComponent<LanguageShower>();
        shower.text = _text;
        shower.type = _type;
        shower.material = _material;
    }

    /// <summary>
    /// haveTarget comes from whether a target list is passed, so leaving out _targets gives a level
    /// with no targets.
    /// </summary>
    static LevelData Level(string _name, float _time, int[] _collors, int _countFree, bool _toutorial = false, int[] _targets = null)
    {
        var level = ScriptableObject.CreateInstance<LevelData>();
        level.data = new LevelData.Data { name = _name, time = _time, collors = _collors, countFree = _countFree, toutorial = _toutorial, haveTarget = _targets != null, targets = _targets };
        return level;
    }

    static CurrencyNeeded Need(CurrencyName _type, int _count) => new CurrencyNeeded { type = _type, count = _count };

    /// <summary>
    /// The pool's item list starts empty from its field initializer, and copies appear on the first
    /// reads of EmptyObject.
    /// </summary>
    static ObjectPool<T> Pool<T>(T _prefab, Transform _parent) where T : Component => new ObjectPool<T> { prefab = _prefab, parent = _parent };

    /// <summary>
    /// The icon and the count text are both on the one new object.
    /// </summary>
    static CurrencyGroupShower_Item Shower(string _name, Transform _parent, float _x, float _y)
    {
        var shower = Add<CurrencyGroupShower_Item>(_name, _parent, _x, _y);
        shower.icon = shower.gameObject.AddComponent<Image>();
        shower.count_txt = shower.gameObject.AddComponent<RTLTextMeshPro>();
        return shower;
    }

    /// <summary>
    /// The Button and its label share one object named _name, which is the name the host's click
    /// command finds.
    /// </summary>
    static ButtonController Button(string _name, Transform _parent, float _x, float _y, string _label)
    {
        var controller = Add<ButtonController>(_name, _parent, _x, _y);
        controller.btn = controller.gameObject.AddComponent<Button>();
        controller.gameObject.AddComponent<RTLTextMeshPro>().text = _label;
        return controller;
    }

    static RTLTextMeshPro Text(string _name, Transform _parent, float _x, float _y, string _text = "")
    {
        var text = Add<RTLTextMeshPro>(_name, _parent, _x, _y);
        text.text = _text;
        return text;
    }

    /// <summary>
    /// Make followed by AddComponent of T.
    /// </summary>
    static T Add<T>(string _name, Transform _parent, float _x = 0, float _y = 0) where T : Component, new() =>
        Make(_name, _parent, _x, _y).AddComponent<T>();

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent; z is always
    /// 0.
    /// </summary>
    static GameObject Make(string _name, Transform _parent, float _x = 0, float _y = 0)
    {
        var gameObject = new GameObject(_name);
        gameObject.transform.SetParent(_parent);
        gameObject.transform.localPosition = new Vector3(_x, _y);
        return gameObject;
    }
}
