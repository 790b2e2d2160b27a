// The game's scene, built in code as the scene file would hold it: every script the jobs use, wired, with blank art.
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GameScene
{
    /// <summary>
    /// Rows and Cols size the main grid, whose spawner places tiles one unit apart; MazeRows by
    /// MazeCols is the single maze level built in BuildMaze.
    /// </summary>
    public const int Rows = 55, Cols = 30, MazeRows = 19, MazeCols = 41;
    /// <summary>
    /// This is the parent of everything in the world and canvas; the shared assets hang outside it.
    /// </summary>
    public GameObject root;
    /// <summary>Where the commands print (the engine's log sink by default).</summary>
    public Action<string> Out = s => Engine.LogSink(s);
    /// <summary>
    /// fx is the one effect object handed to every particle field of every tile, and coinMini is
    /// the minimap object handed to each maze coin.
    /// </summary>
    GameObject fx, coinMini;
    // Buttons the game greys out: a click on their call is refused while they are not interactable.
    readonly Dictionary<string, Selectable> gates = new Dictionary<string, Selectable>();
    /// <summary>
    /// This field and mineralColors must be filled before the first Tile call, because Tile hands
    /// them to each tile.
    /// </summary>
    Sprite[] mineSprites;
    Color[] mineralColors;

    /// <summary>A fresh engine and game state, PlayerPrefs in saveFolder, the game's server at serverUrl; the scene is
    /// returned inactive (root.SetActive(true) starts it).</summary>
    public static GameScene Build(string saveFolder, string serverUrl)
    {
        // The engine and static fields are reset before anything is created, so a second Build in
        // one process starts like the first. The save folder is set before Make, so code reading
        // Application.persistentDataPath sees it.
        Engine.Reset();
        ResetStatics();
        Application.persistentDataPath = saveFolder;
        var s = new GameScene();
        s.Make(serverUrl);
        return s;
    }

    /// <summary>The first component of type T in the scene, inactive ones included.</summary>
    public T Get<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>(true).FirstOrDefault(); }

    /// <summary>The scene object of that name, inactive ones included.</summary>
    public GameObject Find(string name) { return UnityEngine.Object.FindObjectsOfType<GameObject>(true).FirstOrDefault(g => g.name == name); }

    // Static fields live as long as the process; a new scene starts them from their first values, as a new run would.
    static Dictionary<FieldInfo, object> firstValues;
    /// <summary>
    /// The first call only records the values of every static field that is neither const nor
    /// readonly in the assembly holding GuiManage, so it has to run before any scene touches them.
    /// Later calls write the recorded values back. Arrays are cloned both when recorded and when
    /// restored, so changes a run makes to an array never reach the record. Open generic types and
    /// types with '&lt;' in their name are skipped.
    /// </summary>
    static void ResetStatics()
    {
        bool first = firstValues == null;
        if (first) firstValues = typeof(GuiManage).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition && !t.Name.Contains("<"))
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null));
        else foreach (var kv in firstValues) kv.Key.SetValue(null, kv.Value is Array a ? a.Clone() : kv.Value);
    }

    /// <summary>
    /// SetParent with false keeps the local values, so x and y are positions relative to the
    /// parent. The ui flag adds a RectTransform, which the canvas objects need.
    /// </summary>
    static GameObject Go(string name, Transform parent, float x = 0, float y = 0, bool active = true, bool ui = false)
    {
        var g = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, 0);
        g.SetActive(active);
        return g;
    }
    /// <summary>
    /// Panel makes a UI object at height y; the popups pass 1050 or 1550 so that Show treats them
    /// as hidden.
    /// </summary>
    static GameObject Panel(string name, Transform parent, float y = 0, bool active = true) { return Go(name, parent, 0, y, active, true); }
    static T Ui<T>(string name, Transform parent, bool active = true) where T : Component { return Panel(name, parent, 0, active).AddComponent<T>(); }
    /// <summary>
    /// Objects are named name0 to name(n-1), in array order.
    /// </summary>
    static T[] Many<T>(string name, Transform parent, int n) where T : Component { return Enumerable.Range(0, n).Select(i => Ui<T>(name + i, parent)).ToArray(); }
    static Text Txt(string name, Transform parent, string text = "") { var t = Ui<Text>(name, parent); t.text = text; return t; }
    /// <summary>
    /// The label panel starts inactive unless asked otherwise, and its text sits on a child named
    /// name plus "Txt".
    /// </summary>
    static GameObject Label(string name, Transform parent, string text, bool active = false)
    {
        var g = Panel(name, parent, 0, active);
        Txt(name + "Txt", g.transform, text);
        return g;
    }
    // Each named field of o gets a new UI object of the field's type, named after the field.
    static void Wire(object o, Transform parent, params string[] fields)
    {
        // Each name must be a public field of o; a misspelt name makes GetField return null and
        // the call throw.
        foreach (var n in fields)
        {
            var f = o.GetType().GetField(n);
            // For example, Wire(gui, G, "ttlMoneyTxt") makes an object called "ttlMoneyTxt"
            // holding a component of that field's declared type and stores it in the field.
            f.SetValue(o, Panel(n, parent).AddComponent(f.FieldType));
        }
    }
    static GameObject Img(string name, Transform parent, bool active = true) { return Ui<Image>(name, parent, active).gameObject; }
    static Sprite[] Sprites(string name, int n) { return Enumerable.Range(0, n).Select(i => new Sprite(name + i)).ToArray(); }
    static BoxCollider2D Box(GameObject g, float w, float h)
    {
        var b = g.AddComponent<BoxCollider2D>();
        // Every box is a trigger, so the scene reacts to overlaps and bodies never push each other
        // apart.
        b.isTrigger = true;
        b.size = new Vector2(w, h);
        return b;
    }

    /// <summary>
    /// Each tile gets its own renderer, a 0.9 trigger box that leaves a gap between neighbouring
    /// tiles, and a minimap renderer child. It also gets the shared mineral sprites, mineral
    /// colours and effect object.
    /// </summary>
    NewGridTile Tile(string name, Transform parent, float x, float y)
    {
        var g = Go(name, parent, x, y);
        g.AddComponent<SpriteRenderer>();
        Box(g, 0.9f, 0.9f);
        var t = g.AddComponent<NewGridTile>();
        t.minimapSPRenderer = Go("Minimap", g.transform).AddComponent<SpriteRenderer>();
        t.topTileSprite = new Sprite("surfaceTop");
        t.mineSp = mineSprites;
        t.spColors = new[] { new Color(0.15f, 0.15f, 0.15f), Color.white, new Color(0.45f, 0.3f, 0.2f) };
        t.miniSpColors = new[] { Color.black, Color.gray, new Color(0.3f, 0.2f, 0.1f) };
        t.mineralClr = mineralColors;
        t.drillMineSmoke = t.drilStoneSmoke = t.drilMine = t.drilStone = t.sonarPulseParti = t.blastExploParti = t.laserBlastParti = fx;
        return t;
    }

    void Make(string url)
    {
        // 27 sprites and colours, one per mineral type 0 to 26, the same range Map's Content
        // string covers.
        mineSprites = Sprites("mineral", 27);
        // The colours run from (0, 0.5, 1) at type 0 to (1, 0.5, 0) at type 26.
        mineralColors = Enumerable.Range(0, 27).Select(i => new Color(i / 26f, 0.5f, 1 - i / 26f)).ToArray();
        root = new GameObject("Scene");
        // The root stays inactive while the scene is built, so no component starts half wired.
        root.SetActive(false);
        var R = root.transform;

        // Assets the scene refers to without holding them: effects, the minimap coin, the mission row, the power button.
        var assets = Engine.AsPrefab(new GameObject("Assets")).transform;
        fx = Go("Effect", assets);
        fx.AddComponent<SpriteRenderer>();
        coinMini = Go("CoinMinimap", assets);
        coinMini.AddComponent<SpriteRenderer>();
        var missionRow = Go("MissionRow", assets, ui: true);
        missionRow.AddComponent<MissionObjEnable>();
        Ui<Toggle>("Toggle", missionRow.transform);
        missionRow.GetComponent<MissionObjEnable>().missionTitle = Txt("missionTitle", missionRow.transform);
        var power = Go("SpecialPower_Btn", assets);
        var ps = power.AddComponent<PowerStart>();
        ps.boxCollider = Box(power, 0.9f, 0.9f);
        ps.buttonObject = Label("SpecialPowerBtn", power.transform, "USE POWER");
        ps.buttonObject.AddComponent<Button>();
        // The spawner copies this tile for its rows, while FirstTile below marks where the grid
        // begins.
        var tilePrefab = Tile("Tile", assets, 0, 0).gameObject;
        Engine.AsPrefab(assets.gameObject);
        // Code loading the resource path "Prefab/SpecialPower_Btn" receives the power button
        // object built above.
        Resources.Register("Prefab/SpecialPower_Btn", power);

        // Managers first, so they wake first.
        var m = Go("Managers", R);
        var audio = m.AddComponent<AudioManager>();
        // Every public AudioClip field of AudioManager gets a clip named after that field.
        foreach (var f in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip))) f.SetValue(audio, new AudioClip(f.Name));
        audio.background = Source(m, "music");
        // The player and click sources are given no clip here.
        audio.playerSource = Source(m, null);
        audio.clickSource = Source(m, null);
        audio.playerEngineSource = Source(m, "engine");
        audio.lowFuelSource = Source(m, "warning");
        var gui = m.AddComponent<GuiManage>();
        var missions = m.AddComponent<MissionManage>();
        var popups = m.AddComponent<GeneralMessagePopUp>();
        var daily = m.AddComponent<DailyRewardmanage>();
        var mine = m.AddComponent<MineData>();
        var pd = m.AddComponent<PlayerData>();
        m.AddComponent<SaveAndLoadData>();
        m.AddComponent<GemManage>();
        var check = m.AddComponent<CheckInter>();
        var web = m.AddComponent<WebServiceManagement>();
        var reg = m.AddComponent<RegisterData>();
        var gpl = m.AddComponent<GamePlayLogin>();
        var lb = m.AddComponent<LeaderboardManage>();
        m.AddComponent<RateManage>().androidAppUrl = "market://details?id=com.valrenia.jackminer";
        m.AddComponent<Custom_Sharing>().iconShare = new Texture2D(16, 16);
        var iap = m.AddComponent<Prime31.InAppPurchseManage>();
        var val = m.AddComponent<Validation>();
        m.AddComponent<UnityAdvertise>().gameId = "1000000";
        m.AddComponent<SpecialPower>();
        var maze = m.AddComponent<MazeGridSpawner>();
        m.AddComponent<GridMap>();
        var spawner = m.AddComponent<NewGridSpawner>();
        // Both the web service and the connection check point at the same server URL.
        web.serverAddress = url;
        check.checkAddress = url;
        lb.googlePlayLeaderboardID = lb.gameCenterLeaderboardID = "money";
        gui.RefuelPrice = 1;
        gui.RepairPrice = 3;

        // Game data: mineral ranges (type, count, first row, last row), the kinds of content, sell prices, missions.
        int[,] ranges = { { 1, 60, 1, 20 }, { 2, 40, 3, 25 }, { 3, 40, 5, 30 }, { 4, 30, 10, 35 }, { 5, 4, 40, 55 }, { 6, 25, 15, 40 },
            { 7, 20, 20, 45 }, { 8, 12, 20, 50 }, { 9, 8, 35, 55 }, { 10, 12, 25, 55 }, { 11, 10, 25, 55 }, { 12, 8, 40, 55 },
            { 13, 100, 6, 55 }, { 14, 50, 15, 55 }, { 15, 25, 4, 55 }, { 16, 12, 15, 55 }, { 17, 2, 10, 55 }, { 18, 2, 10, 55 },
            { 19, 2, 10, 55 }, { 20, 2, 10, 55 }, { 21, 2, 10, 55 }, { 22, 3, 2, 12 }, { 23, 3, 2, 12 }, { 24, 3, 2, 12 }, { 25, 3, 2, 12 }, { 26, 3, 2, 12 } };
        // Each row becomes a spawn range; for example { 5, 4, 40, 55 } asks for 4 items of type 5
        // between rows 40 and 55.
        mine.mineralsSpawnObj = Enumerable.Range(0, ranges.GetLength(0)).Select(i => new MineralsSpawnRange
        { mineralsIndex = (Minerals.mineralType)ranges[i, 0], totalItem = ranges[i, 1], minRow = ranges[i, 2], maxRow = ranges[i, 3] }).ToList();
        // 11 slots, one for each entry of mineDataIndex and each sell price.
        pd.MineItem = new int[11];
        pd.cargoCapacity = 10;
        pd.overHitingMeter = 150;
        pd.mineDataIndex = new List<int> { 1, 2, 3, 4, 6, 7, 8, 9, 10, 11, 12 };
        int[] sellPrices = { 15, 25, 40, 60, 100, 150, 200, 300, 400, 500, 750 };
        // Minerals are listed in mineDataIndex order with prices taken by position, so type 6,
        // fifth in the list, sells for 100.
        mine.mineObj = pd.mineDataIndex.Select((t, i) => new Minerals { mineName = ((Minerals.mineralType)t).ToString(), mineralIndex = (Minerals.mineralType)t, itemSellPrice = sellPrices[i] }).ToList();
        // Gem types 17 to 21 and power types 22 to 26 are the ones Map draws as '*' and as S L U M
        // C.
        pd.gemDataIndex = new List<int> { 5, 17, 18, 19, 20, 21 };
        pd.specialPowerDataIndex = new List<int> { 22, 23, 24, 25, 26 };
        // One mission is made for each mission type, in the order Enum.GetValues returns them,
        // which is by value.
        var types = (Missions.missionType[])Enum.GetValues(typeof(Missions.missionType));
        missions.missionObj = types.Select((t, i) =>
        {
            // The checks run in order, so a named type keeps its own total even when its value is
            // at or below DiamondCollect. Unnamed types up to DiamondCollect, except
            // OsmiumCollect, need 2, and every later one needs 1.
            int total = t == Missions.missionType.deepPlayer ? 50 : t == Missions.missionType.clearMap ? 10 : t == Missions.missionType.travelBlok ? 20
                : t == Missions.missionType.BlastTile || t == Missions.missionType.AllSPUSeFirst ? 5 : t == Missions.missionType.MiningBotUpgrade ? 2
                : (int)t <= (int)Missions.missionType.DiamondCollect && t != Missions.missionType.OsmiumCollect ? 2 : 1;
            // For example the third mission (i 2) gets code 3 and reward 150.
            return new Missions { missionName = t.ToString(), missionIndex = t, missionDetail = t + " (" + total + ")", total = total, missionCode = i + 1, reward = 100 + 25 * i };
        }).ToList();

        // The world: the grid's first tile (its place; the rows are copies of the tile prefab), surface, machines, the drill.
        var first = Tile("FirstTile", R, 0, 0);
        var rows = Go("GridRows", R).AddComponent<NewGridRowContainer>();
        spawner.firstTile = first;
        spawner.prefabObj = tilePrefab;
        spawner.gridRowsContainer = rows;
        spawner.GridRows = Rows;
        spawner.GridCollumns = Cols;
        // An offset of 1 keeps tiles one unit apart, which is what Map assumes when it turns
        // positions into rows and columns.
        spawner.gridTileDistanceOffset = 1;
        spawner.upperCollider = Go("upperCollider", R, Cols / 2, 2);
        spawner.bgTile = Go("bgTile", R);
        spawner.bgTile.AddComponent<SpriteRenderer>();
        spawner.bgMat = new Material("background");
        // The surface strip is centred at x 14.5, y 1 and is 32 wide, covering columns 0 to 29
        // with one unit to spare on each side.
        Box(Go("Surface", R, (Cols - 1) / 2f, 1), Cols + 2, 0.9f).gameObject.AddComponent<LastLayerTile>();
        gui.teleporterPoint = Go("teleporterPoint", R, playerTravelPosition.playerTravelPoinSet.x, playerTravelPosition.playerTravelPoinSet.y);

        // The drill starts on the surface line at column 15, from the integer division Cols / 2.
        var player = Go("Player", R, Cols / 2, 1);
        // The player is on layer 9 and its collider child on layer 10.
        player.layer = 9;
        var body = player.AddComponent<Rigidbody2D>();
        // A kinematic body with no gravity moves only when PlayerMovement moves it.
        body.isKinematic = true;
        body.gravityScale = 0;
        Box(player, 0.3f, 0.3f);
        var pm = player.AddComponent<PlayerMovement>();
        spawner.playerObj = pm.PlayerObj = player;
        pm.playerCollider = Go("playerCollider", player.transform);
        pm.playerCollider.layer = 10;
        pm.playerCollider.transform.eulerAngles = new Vector3(0, 0, -90);
        Box(pm.playerCollider, 0.1f, 0.1f).offset = new Vector2(0, -0.4f);
        pm.playerParicle = Go("playerParticle", player.transform);
        pm.playerSprite = Go("playerSprite", player.transform).AddComponent<SpriteRenderer>();
        // There are three upgrade levels, each with four moving sprites.
        pm.playerUpgradeSP = Enumerable.Range(0, 3).Select(i => new playerUpgradeSprites { playerMovingSprites = Sprites("drill" + i + "_", 4) }).ToList();
        // The starting speed is the first speed upgrade value.
        pm.playerSpeed = SpeedUpgrade.itemValue[0];
        pm.moveValue = 1;
        pm.mainBgMat = new Material("bg");
        pm.layer1Mat = new Material("layer1");
        pm.layer2Mat = new Material("layer2");
        pm.layer3Mat = new Material("layer3");
        // The main and minimap cameras are children of the player, so they follow the drill; the
        // main one sits 10 units back on z.
        var cam = Go("Main Camera", player.transform);
        cam.transform.localPosition = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraPan>();
        gui.minimap_Cam = Go("MinimapCamera", player.transform).AddComponent<Camera>();
        gui.zoomValueAdd = 2;

        // The canvas: menu, account panels, loading, the play HUD, shops, popups.
        var H = Panel("Canvas", R).transform;
        var menu = Panel("MainMenu", H);
        // The one menu object is shared by the spawner, GuiManage and RegisterData.
        spawner.mainPanelObj = gui.mainPanelObj = reg.mainPanelObj = menu;
        web.panelObj = reg.panelObj = menu.AddComponent<PanelManagerWithAnim>();
        var playBtn = Ui<Button>("PlayBtn", menu.transform);
        playBtn.gameObject.AddComponent<ButtonShakeAnim>();
        Txt("playTxt", playBtn.transform, "PLAY");
        reg.logInBtnObj = Ui<Button>("LogInBtn", menu.transform).gameObject;
        // The log-out button starts hidden, while log in and register show.
        reg.logOutBtnObj = Ui<Button>("LogOutBtn", menu.transform, false).gameObject;
        reg.registerBtnObj = Ui<Button>("RegisterBtn", menu.transform).gameObject;
        Wire(reg, menu.transform, "userName");
        var login = Panel("LoginPanel", menu.transform).transform;
        reg.loginPanelObj = login.gameObject;
        reg.loginCanvasGroup = login.gameObject.AddComponent<CanvasGroup>();
        // loginField[0] and [1] feed the sign-in user name and password fields wired below.
        reg.loginField = Many<InputField>("loginField", login, 2);
        Wire(reg, login, "loginWarnTxt");
        var forgot = Panel("ForgotPanel", login).transform;
        reg.forgotPwdField = Many<InputField>("forgotPwdField", forgot, 1);
        Wire(reg, forgot, "forgotWarnTxt");
        var register = Panel("RegisterPanel", menu.transform).transform;
        reg.registerPanelObj = register.gameObject;
        // registerField 0 to 4 are, in order, first name, last name, user name, email and
        // password, as wired into Validation below.
        reg.registerField = Many<InputField>("registerField", register, 5);
        Wire(reg, register, "registerWarnTxt");
        Wire(val, menu.transform, "validation_txt");
        val.signup_fnameField = reg.registerField[0];
        val.signup_lnameField = reg.registerField[1];
        val.signup_usenameField = reg.registerField[2];
        val.signup_emailField = reg.registerField[3];
        val.signup_passField = reg.registerField[4];
        Wire(val, register, "signup_mobileField", "signup_yearField", "signup_monthField", "signup_dateField");
        val.signin_usenameField = reg.loginField[0];
        val.signin_passField = reg.loginField[1];
        val.forgot_emailField = reg.forgotPwdField[0];
        gpl.noInternetPopUp = reg.noInternetPopUp = Label("NoInternetPopUp", H, "No internet connection");
        web.loadingAnimation = Label("LoadingAnimation", H, "Please wait...");
        web.gamePlayLoadingAnimation = Label("GamePlayLoadingAnimation", H, "Please wait...");
        // The loading panel starts active, so click and open are refused until the game hides it.
        var loading = Panel("LoadingPanel", H);
        spawner.loadingPanelObject = loading;
        loading.AddComponent<LoadingTips>().tipTxt = Txt("tipTxt", loading.transform);
        spawner.loadObjectForGamePlay = Label("LoadObjectForGamePlay", H, "Loading...");

        var G = Panel("GamePanel", H).transform;
        Wire(gui, G, "ttlMoneyTxt", "addlMoneyTxt", "mineralNameTxt", "MeterTxt", "healthMeter");
        gui.warningImage = Ui<Image>("warningImage", G, false);
        gui.lowHealthWarningImage = Ui<Image>("lowHealthWarningImage", G, false);
        gui.fuelMeterObj = Panel("fuelMeterObj", G);
        gui.cargoMeterObj = Panel("cargoMeterObj", G);
        // These warnings start fully transparent, so Show skips them until the game fades them in.
        gui.fuelLowMessage = Faded("fuelLowMessage", G, "LOW FUEL");
        gui.cargoFullMessage = Faded("cargoFullMessage", G, "CARGO FULL");
        gui.healthLowMessage = Faded("healthLowMessage", G, "LOW HEALTH");
        gui.overHittingMessage = Faded("overHittingMessage", G, "OVERHEATING");
        // The seven heat meter images start inactive.
        gui.heatMeterObj = Enumerable.Range(0, 7).Select(i => Img("heatMeter" + i, G, false)).ToArray();
        gui.minimapObj = Panel("minimapObj", G);
        var inv = Panel("inventoryItmObj", G);
        gui.inventoryItmObj = inv;
        var items = inv.AddComponent<ItemInventory>();
        items.ttlItemTxt = Many<Text>("ttlItemTxt", inv.transform, 7);
        items.speedCounterTxt = Txt("speedCounterTxt", G);
        gui.keyboardObj = Panel("keyboardObj", G);
        gui.keyboardGroup = gui.keyboardObj.AddComponent<CanvasGroup>();
        // One arrow button per movement direction, named after the direction plus "Arrow"; press
        // and release find them by their Direction.
        foreach (eMovementDirection d in Enum.GetValues(typeof(eMovementDirection)))
            Ui<Button>(d + "Arrow", gui.keyboardObj.transform).gameObject.AddComponent<PointerListener>().Direction = d;
        maze.mazeTimerTxt = Txt("mazeTimerTxt", G);

        string[] machineNames = { "MissionJunction", "StationBay", "TeleportHub", "MetallurgySite", "ResourceShop" };
        // The columns pair with the names by index and sit on the surface line at y 1, which Map's
        // machine letters depend on.
        int[] machineCols = { 3, 7, 24, 11, 19 };
        for (int i = 0; i < 5; i++)
        {
            var g = Go(machineNames[i], R, machineCols[i], 1);
            Box(g, 0.9f, 0.9f);
            var mt = g.AddComponent<MachineTrigger>();
            // The types run 1 to 5 in name order, with TeleportHub being type 3.
            mt.machieneType = (MachineTrigger.setMachiene)(i + 1);
            // Each machine's button is a separate label on the play panel, which lets Target
            // choose the machine whose button is showing.
            mt.buttonObject = Label(machineNames[i] + "Btn", G, GameMessagesManage.MachienTitleMessage[i]);
            mt.buttonObject.AddComponent<Button>();
            mt.isTeleport = mt.machieneType == MachineTrigger.setMachiene.teleport;
            if (mt.isTeleport) mt.rotateObj = Go("Rotor", g.transform);
        }

        var pp = Panel("PlayerPanel", H);
        gui.playerPanel = pp.AddComponent<PanelManager>();
        // Of the five shop panels, only ClosedPanel starts active.
        var shops = new[] { "ClosedPanel", "SellPanel", "UpgradePanel", "MissionPanel", "BazarPanel" }.Select((n, i) => Panel(n, pp.transform, 0, i == 0)).ToArray();
        gui.playerPanel.panels = shops;
        Wire(shops[1].AddComponent<MineralSellData>(), shops[1].transform, "mineralNameTxt", "mineralQuantityTxt", "mineralValueTxt", "mineralTotalTxt");
        gui.upgradeItemPanel = shops[2].AddComponent<PanelManager>();
        var U = Panel("UpgradeTab", shops[2].transform).transform;
        gui.upgradeItemPanel.panels = new[] { U.gameObject };
        gui.upgradeBtns = new[] { "Fuel", "Cargo", "Drill", "Speed", "Hull", "Cooler" }.Select(n => Ui<Button>(n + "UpgradeBtn", U)).ToArray();
        gui.itemLevelTglGrp = Many<ToggleGroup>("itemLevelTglGrp", U, 6);
        // Each of the six toggle groups gets one first-level toggle assigned to that group.
        gui.firstItemLevelTgl = gui.itemLevelTglGrp.Select((g, i) => { var t = Ui<Toggle>("firstItemLevelTgl" + i, g.transform); t.group = g; return t; }).ToArray();
        Wire(gui, U, "buyBtn", "priceTxt", "itemdetailTxt", "refuelPrice_Txt", "repairPrice_Txt", "fuelBarMeter", "repairBarMeter");
        gui.btnTxt = Txt("btnTxt", gui.buyBtn.transform);
        // Clicks on BuyItems and BuyItemUpgrade are refused while the buy button is not
        // interactable.
        gates["GuiManage.BuyItems"] = gates["GuiManage.BuyItemUpgrade"] = gui.buyBtn;
        gui.upgradeItemAnim = Panel("upgradeItemAnim", U).AddComponent<PanelManager>();
        // 21 upgrade animation panels, all starting inactive.
        gui.upgradeItemAnim.panels = Enumerable.Range(0, 21).Select(i => Panel("itemAnim" + i, gui.upgradeItemAnim.transform, 0, false)).ToArray();

        var M = shops[3].transform;
        var scroll = Ui<DynamicScrollView>("MissionScroll", M);
        scroll.scrollRect = scroll.gameObject.AddComponent<ScrollRect>();
        var list = Panel("MissionList", scroll.transform);
        missions.missionTglGrp = list.AddComponent<ToggleGroup>();
        scroll.gridLayout = list.AddComponent<GridLayoutGroup>();
        // Mission rows are laid out in one column, each 900 by 50 with 10 units between rows.
        scroll.gridLayout.constraintCount = 1;
        scroll.gridLayout.cellSize = new Vector2(900, 50);
        scroll.gridLayout.spacing = new Vector2(0, 10);
        scroll.scrollContent = (RectTransform)list.transform;
        scroll.setWidth = 933;
        missions.misisonParent = list.transform;
        // The mission row asset is the template each mission's row is made from.
        missions.missionSpawnObj = missionRow;
        Wire(missions, M, "scrlBar", "msnTitle", "msnDetail", "msnPogress", "msnFill");

        var bazar = shops[4].AddComponent<BazarManage>();
        var B = shops[4].transform;
        bazar.itmes = new[] { "Pulse", "Repair", "FuelPack", "Overdrive", "JumpBeacon", "SeismicCharge", "SeismicNuke" }.Select(n => Ui<Button>(n + "Item", B).transform).ToArray();
        bazar.itmesDetail = new[] { "Reveals the tiles around the drill.", "Repairs the hull.", "Fills the fuel tank.", "Doubles the speed for 10 s.",
            "Marks a point to teleport back to.", "Blasts the tiles around the drill.", "Blasts a wide area around the drill." };
        bazar.selectObj = Panel("selectObj", B);
        Wire(bazar, B, "buybtn", "inventoryDetailTxt", "totalItemBuyTxt");
        // BuyInventory is refused while the shop's buy button is not interactable.
        gates["BazarManage.BuyInventory"] = bazar.buybtn;

        // Popups wait above the screen (y 1050) until a tween brings them to y 0.
        var gen = Panel("GeneralMessagePopup", H, 1050).transform;
        popups.generalMessageShowPopup = gen.gameObject;
        Wire(popups, gen, "generalTitleTxt", "generalMessageTxt");
        popups.SkipBtnObj = Ui<Button>("SkipBtn", gen, false).gameObject;
        var gem = Panel("GemPopup", H, 1050).transform;
        popups.gemMessageShowPopup = gem.gameObject;
        popups.titleTxt = Txt("gemTitleTxt", gem);
        popups.messgaeTxt = Txt("gemMessageTxt", gem);
        popups.rewardTxt = Txt("gemRewardTxt", gem);
        popups.watchAdShowPopup = Panel("WatchAdPopup", H, 1050);
        Txt("watchAdTxt", popups.watchAdShowPopup.transform, "Watch an ad to get fuel?");
        var mp = Panel("MissionPopup", H, 1050).transform;
        missions.missionPopup = mp.gameObject;
        Wire(gui, mp, "missionTitle", "missionReward", "missionDetail");
        gui.loginMessageObj = Panel("LoginMessage", H, 1050);
        Txt("loginMessageTxt", gui.loginMessageObj.transform, "Log in to keep your coins safe.");
        // The daily reward is parked higher (y 1550) and also starts inactive.
        var dr = Panel("DailyReward", H, 1550, false).transform;
        daily.dailyRewardObj = dr.gameObject;
        daily.DaysObj = Enumerable.Range(1, 15).Select(i => Img("dayStamp" + i, dr, false)).ToArray();
        daily.rewadrAmountTxt = Enumerable.Range(1, 15).Select(i => Txt("day" + i, dr)).ToArray();
        // Day i is worth 100 * i coins, from 100 on day 1 to 1500 on day 15.
        daily.dailyCoinsValue = Enumerable.Range(1, 15).Select(i => 100 * i).ToArray();
        Ui<Button>("CollectBtn", dr).gameObject.AddComponent<ButtonShakeAnim>();

        var pause = Panel("PausePopUp", H, 0, false).transform;
        gui.pausePopUp = pause.gameObject;
        Wire(gui, pause, "soundTgl", "musicTgl");
        gui.sound_bg = new[] { Img("soundOff", pause), Img("soundOn", pause) };
        gui.music_bg = new[] { Img("musicOff", pause), Img("musicOn", pause) };
        // The listeners ignore the new value and call the toggle handlers through
        // GuiManage.instance, so a toggle command on either toggle runs the same handler a tap
        // would.
        gui.soundTgl.onValueChanged.AddListener(on => GuiManage.instance.SoundToggleClick());
        gui.musicTgl.onValueChanged.AddListener(on => GuiManage.instance.MusicToggleClick());
        gui.savingLoadObj = Label("SavingLoadObj", H, "Saving...");
        gui.coinRestoreSuccessPopup = Label("CoinRestoreSuccessPopup", H, "Your coins are restored.");
        iap.restoreSuccessPopUp = Label("RestoreSuccessPopUp", H, "Purchases restored.");
        // The in-game login panel starts inactive, but its two pages inside it are active.
        var gl = Panel("GameLoginPanel", H, 0, false).transform;
        gui.loginAndRegisterObj = gpl.LoginPanelObj = gl.gameObject;
        gpl.loginPageObj = Label("GameLoginPage", gl, "LOG IN", true);
        gpl.loginField = Many<InputField>("gameLoginField", gpl.loginPageObj.transform, 2);
        gpl.loginWarnTxt = Txt("gameLoginWarnTxt", gpl.loginPageObj.transform);
        gpl.registerPageObj = Label("GameRegisterPage", gl, "REGISTER", true);
        gpl.registerField = Many<InputField>("gameRegisterField", gpl.registerPageObj.transform, 5);
        gpl.registerWarnTxt = Txt("gameRegisterWarnTxt", gpl.registerPageObj.transform);

        // The maze is built last, once the tile arrays Tile needs are filled.
        BuildMaze(maze, R);
    }

    static AudioSource Source(GameObject g, string clip)
    {
        var a = g.AddComponent<AudioSource>();
        // A null clip leaves the source without one.
        if (clip != null) a.clip = new AudioClip(clip);
        return a;
    }

    static Text Faded(string name, Transform parent, string text)
    {
        var t = Txt(name, parent, text);
        // Transparent white, with alpha 0, which is how InView treats a text as faded out.
        t.color = new Color(1, 1, 1, 0);
        return t;
    }

    // One maze level of 19 x 41 tiles far right of the grid: an unbreakable rim (content 16), stone walls (13) that leave
    // a winding path, the start at (1, 1) and coins along the first corridors.
    void BuildMaze(MazeGridSpawner maze, Transform R)
    {
        // The maze sits at x 100, clear of the 30 columns of the main grid.
        var g = Go("MazeGrid", R, 100, 0);
        var grid = g.AddComponent<NewGridRowContainer>();
        // The row list is sized first so rows can be stored by index below.
        grid.SetGridRow(MazeRows);
        for (int r = 0; r < MazeRows; r++)
        {
            var row = Go("Row_" + r, g.transform, 0, -r).AddComponent<NewGridRow>();
            row.SetTileColum(MazeCols);
            grid.gridRows[r] = row;
            for (int c = 0; c < MazeCols; c++)
            {
                var t = Tile("Tile_" + c, row.transform, c, 0);
                bool rim = r == 0 || c == 0 || r == MazeRows - 1 || c == MazeCols - 1;
                // Every third row is a wall with one gap, at column 39 when r % 6 is 3 and at
                // column 1 otherwise. So row 3 opens at its right end, row 6 at its left, and the
                // path snakes down through the corridor rows between them.
                bool wall = rim || (r % 3 == 0 && c != (r % 6 == 3 ? MazeCols - 2 : 1));
                t.mazeTile = true;
                t.SetIndexes(c, r);
                t.tileIndex = -1;
                // colorIndex 1 means Map draws every maze tile by its content and never as hidden.
                t.colorIndex = 1;
                t.isStone = wall;
                // Rim tiles are 16, walls 13 and open tiles 0, which Map prints as '=', 'x' and
                // '.'.
                t.mineValue = rim ? 16 : wall ? 13 : 0;
                row.tiles[c] = t;
            }
        }
        var coins = Go("MazeCoins", g.transform).AddComponent<CoinsActive>();
        // Pairs are (row, column). Each coin is placed at x column and y -row, like the tiles, so
        // Map's rounding puts it on the matching cell.
        int[,] at = { { 1, 3 }, { 1, 6 }, { 1, 9 }, { 2, 12 }, { 2, 15 }, { 1, 18 } };
        coins.coinObj = Enumerable.Range(0, at.GetLength(0)).Select(i =>
        {
            var c = Go("Coin" + i, coins.transform, at[i, 1], -at[i, 0]);
            Box(c, 0.5f, 0.5f);
            c.AddComponent<CoinCollect>().coinMinimap = coinMini;
            return c;
        }).ToArray();
        maze.gridRowsContainer = new[] { grid };
        maze.ttlCoinObj = new[] { coins };
        // The start object and gridRowColValue both name tile (1, 1), the top-left open cell
        // inside the rim.
        maze.GridStartPos = new[] { Go("MazeStart", g.transform, 1, -1) };
        maze.gridRowColValue = new[] { new Vector2(1, 1) };
        // Six coins are placed, while the collect target is 5.
        maze.totalCoinCollect = new[] { 5 };
        maze.totalTime = new[] { 30 };
    }
}
