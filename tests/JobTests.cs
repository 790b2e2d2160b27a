/*
 * Runs each job of the game as an xUnit test on top of GameTest. Play or Begin starts a game, Do
 * feeds text commands such as press, release, wait, click, type and toggle, and the asserts then
 * read the scene, the game's singletons and statics, PlayerPrefs and the log. Put writes chosen
 * contents straight into the mine and its tiles, so the drill meets exactly what a test needs, and
 * Drive holds an arrow key until a check on the drill's position passes. Restart followed by Play
 * checks what lasts between sessions, and the account and coin tests expect the answers of
 * Stubs.GameServer, such as "Wrong password".
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of JOBS.md: the job run from the start through its commands, its visible outcome asserted.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one. Seed 7 makes the
    /// random choices repeat from run to run, and resetting the Facebook account and payForTests
    /// keeps Job20's sign-in and the paid purchases of Job21 and Job22 from carrying into later
    /// tests.
    /// </summary>
    public JobTests()
    {
        UnityEngine.Random.InitState(7);
        Facebook.Unity.FB.SetAccount(null, null, null, null, null);
        Prime31.IAP.payForTests = false;
    }

    static PlayerMovement Pm => PlayerMovement.instance;
    static PlayerData Pd => PlayerData.instance;
    /// <summary>
    /// Rows count downward from the surface: the drill at row 4 stands at y -4 (Job02).
    /// </summary>
    static NewGridTile T(int r, int c) => NewGridSpawner.instance.gridRowsContainer.gridRows[r].tiles[c];
    /// <summary>
    /// First throws when no mission has the type, so a renamed mission fails the test here.
    /// </summary>
    static Missions M(Missions.missionType t) => MissionManage.instance.missionObj.First(m => m.missionIndex == t);
    string Txt(string name) => scene.Find(name).GetComponent<Text>().text;
    bool Shown(string name) => scene.Find(name).activeInHierarchy;
    /// <summary>
    /// Tests compare this with 0 for a popup that has slid in, and with 1050 or 1550 once it has
    /// been sent away.
    /// </summary>
    float Y(string name) => scene.Find(name).transform.localPosition.y;
    /// <summary>
    /// The drill starts on the surface at (15, 1, 0) (Job17), and each row down lowers y by 1.
    /// </summary>
    static Vector3 At => Pm.transform.position;

    /// <summary>
    /// The mine array is flat, row by row, so row r, column c sits at r * Cols + c; with Cols
    /// columns, row 2, column 5 is index 2 * Cols + 5. TileSet then rebuilds the tile from the new
    /// value.
    /// </summary>
    static void Put(int r, int c, int content)
    {
        MineData.instance.mineTileNo[r * GameScene.Cols + c] = content;
        T(r, c).TileSet();
    }

    /// <summary>A new game with column col emptied down to row 10, a frame on so the buttons of emptied power tiles are gone.</summary>
    void Begin(int col = 15)
    {
        Play();
        // Rows 0 to 10 of the column are emptied so the drill can go straight down; the rows below
        // keep the generated mine.
        for (int r = 0; r <= 10; r++) Put(r, col, 0);
        Do("wait 0.02");
    }

    /// <summary>Holds the arrow until the drill is on its way to where it should stop, then lets go and lets the step end.</summary>
    void Drive(string dir, Func<bool> there)
    {
        Do("press " + dir);
        // At most 5000 engine steps while the key is down, so a check that never passes ends the
        // loop instead of hanging, and the asserts that follow then fail.
        for (int i = 0; i < 5000 && !there(); i++) Engine.Step();
        // The key goes up as soon as the check passes, and the 1.2 s wait lets the move already
        // under way finish on the next tile. That is why callers test a threshold such as x < 14.9
        // and then assert the whole number 14.
        Do("release " + dir, "wait 1.2");
    }
    /// <summary>
    /// Keeps going until currentRow reaches at least row, so one call can dig several tiles, as
    /// Down(4) from the surface does in Job02.
    /// </summary>
    void Down(int row) => Drive("Down", () => Pm.currentRow >= row);

    void Register(string user)
    {
        // Fields 0 to 4 get first name, last name, user name, email and password. The email is
        // built from the user name, so each unique user also gets a unique email, which matters
        // because the server refuses an email that is already registered.
        Do("wait 1", "type RegisterData.registerField[0] Ann", "type RegisterData.registerField[1] Lee", "type RegisterData.registerField[2] " + user,
            "type RegisterData.registerField[3] " + user + "@mail.test", "type RegisterData.registerField[4] pw123", "click RegisterData RegisterClick", "wait 0.1");
    }

    /// <summary>
    /// Adds eight hex characters of a new GUID, so names from repeated runs are unlikely to clash
    /// with accounts the server keeps in its file.
    /// </summary>
    static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

    [Fact]
    public void Job01_StartNewGame()
    {
        // Checked before any wait: the loading panel is up at start, and its tip, with the quotes
        // trimmed, is one of the game's tip messages.
        Assert.True(Shown("LoadingPanel"));
        Assert.Contains(Txt("tipTxt").Trim('"'), GameMessagesManage.tipMessage);
        Do("wait 1.2");
        Assert.False(Shown("LoadingPanel"));
        Assert.True(Shown("MainMenu"));
        Do("click NewGridSpawner PlayClick", "wait 2.5");
        Assert.False(Shown("MainMenu"));
        Assert.Equal("$ 200", Txt("ttlMoneyTxt"));
        var mines = MineData.instance.mineTileNo.ToList();
        var coal = Enumerable.Range(0, mines.Count).Where(i => mines[i] == 1).ToList();
        // i / Cols is the row and i % Cols the column of flat index i; with seed 7 the mine holds
        // exactly 60 coal tiles (code 1), all in rows 0 to 19.
        Assert.Equal(60, coal.Count);
        Assert.All(coal, i => Assert.InRange(i / GameScene.Cols, 0, 19));
        Assert.Equal(1, T(coal[0] / GameScene.Cols, coal[0] % GameScene.Cols).mineValue);
        Assert.All(MissionManage.instance.missionObj, m => Assert.Equal(0, m.collect));
        Assert.Equal("Welcome..!", Txt("generalTitleTxt"));
        Assert.Equal(0, Y("GeneralMessagePopup"));
        Assert.True(Shown("DailyReward"));
        // ToList copied the layout above, so after Restart and a second Play the new array is
        // compared against the old values and must match, along with the starting $ 200.
        Restart();
        Play();
        Assert.Equal("$ 200", Txt("ttlMoneyTxt"));
        Assert.Equal(mines, MineData.instance.mineTileNo);
    }

    [Fact]
    public void Job02_DriveAndDig()
    {
        Begin(14);
        // Leaves the start column 15 for the emptied column 14 and stops on the surface at (14, 1,
        // 0).
        Drive("Left", () => At.x < 14.9f);
        Assert.Equal(new Vector3(14, 1, 0), At);
        Put(3, 14, 13);
        // Puts on the drill of upgrade level 1, so that digging down also changes rows 7 and 9,
        // which are checked below.
        Pm.drillIndex = (int)DrillUpgrade.itemValue[1];
        Down(4);
        Assert.Equal((4, 14), (Pm.currentRow, Pm.curentColom));
        Assert.Equal(new Vector3(14, -4, 0), At);
        // Rows 0 to 4, including the tile put at row 3, end with colorIndex 2 and mineValue 0 once
        // dug.
        Assert.All(Enumerable.Range(0, 5), r => Assert.Equal((2, 0), (T(r, 14).colorIndex, T(r, 14).mineValue)));
        Assert.Equal(1, T(7, 14).colorIndex);
        Assert.Equal(0, T(9, 14).colorIndex);
        Assert.Equal("25 M", Txt("MeterTxt"));
        Assert.True(Shown("heatMeter1"));
        Assert.Equal(240 - 5 * 4, Pd.fuelCapacity);
        Assert.Equal(95, Pd.totalHealth);
    }

    [Fact]
    public void Job03_Cargo()
    {
        Begin();
        Put(0, 15, 1);
        Put(1, 15, 8);
        // Capacity 2 is filled exactly by the two finds, which brings up the cargo-full message
        // and warning.
        Pd.cargoCapacity = 2;
        Down(1);
        Assert.Equal(2, Pd.totalItemStore);
        // Code 1 counts in MineItem[0] and code 8 in MineItem[6], and the Coalcollect and
        // UraniumCollect missions each count one.
        Assert.Equal((1, 1), (Pd.MineItem[0], Pd.MineItem[6]));
        Assert.Equal((1, 1), (M(Missions.missionType.Coalcollect).collect, M(Missions.missionType.UraniumCollect).collect));
        // Adding 360 and taking the remainder folds a negative angle into 0 to 360 before
        // comparing with 329 to 2 decimals.
        Assert.Equal(329f, (scene.Find("cargoMeterObj").transform.eulerAngles.z + 360) % 360, 2);
        Assert.Equal(GameMessagesManage.cargoFullMessage, Txt("generalMessageTxt"));
        Assert.Equal(1, PlayerPrefs.GetInt("CargoFullmessage"));
        Assert.True(Shown("warningImage"));
        float health = Pd.totalHealth;
        Do("wait 3");
        // In 3 s with full cargo, health falls by 3 or 4 steps of 0.9, with 0.01 slack at each
        // end, so the test passes whether or not a fourth step lands inside the wait.
        Assert.InRange(Pd.totalHealth, health - 4 * 0.9f - 0.01f, health - 3 * 0.9f + 0.01f);
    }

    [Fact]
    public void Job04_HazardsAndRecovery()
    {
        Begin();
        Put(0, 15, 1);
        // 800 on top of the starting 200 gives the 1000 that the money range below starts from.
        GuiManage.instance.AddMoney(800);
        // A low overheat meter and only 10 fuel make both run out within the next few rows, which
        // forces a recovery.
        Pd.overHitingMeter = 5;
        Pd.fuelCapacity = 10;
        Down(1);
        Assert.True(Pd.totalHealth < 100);
        Assert.True(Shown("lowHealthWarningImage"));
        Down(2);
        Do("wait 1");
        // After recovery the drill is back at the start with full fuel (240) and health (100) and
        // an empty cargo.
        Assert.Equal(new Vector3(15, 1, 0), At);
        Assert.Equal((240f, 100f), (Pd.fuelCapacity, Pd.totalHealth));
        Assert.Equal(0, Pd.totalItemStore);
        // Money ends between 1000 - 240 - 60 = 700 and 1000 - 240 - 1 = 759, a range rather than
        // one exact charge.
        Assert.InRange(MoneyManage.totalMoney, 1000 - 240 - 60, 1000 - 240 - 1);
        // The saved MineItemData begins with the coal count, which is now 0 because the cargo was
        // lost.
        Assert.StartsWith("0,", PlayerPrefs.GetString("MineItemData"));
        Do("wait 2.5");
        Assert.Equal(GameMessagesManage.afterRecoveryMessage, Txt("generalMessageTxt"));
        Assert.Equal(1, PlayerPrefs.GetInt("AfterRecoverMessage"));
    }

    [Fact]
    public void Job05_Finds()
    {
        Begin();
        Pd.fuelCapacity = 50;
        int[] content = { 15, 16, 17, 1, 5 };
        for (int r = 0; r < content.Length; r++) Put(r, 15, content[r]);
        Down(0);
        // Each dig costs 4 fuel here and the first find adds 60: 50 - 4 + 60 = 106, which the next
        // line starts from.
        Assert.Equal(50 - 4 + 60, Pd.fuelCapacity);
        Assert.Equal(GameMessagesManage.smallFuelBarellMessage, Txt("generalMessageTxt"));
        Down(1);
        // 106 - 4 + 120 = 222 after the second find.
        Assert.Equal(106 - 4 + 120, Pd.fuelCapacity);
        Assert.Equal(GameMessagesManage.bigFuelbarelMessage, Txt("generalMessageTxt"));
        int money = MoneyManage.totalMoney;
        Down(2);
        // The find in row 2 pays the first gem price plus the GemCollect mission reward, and the
        // gem popup slides in.
        Assert.Equal(money + GemData.gemPrice[0] + M(Missions.missionType.GemCollect).reward, MoneyManage.totalMoney);
        Assert.Equal(("RARE GEMS", GemData.gemDetail[0], "$1000"), (Txt("gemTitleTxt"), Txt("gemMessageTxt"), Txt("gemRewardTxt")));
        Assert.Equal(0, Y("GemPopup"));
        Down(3);
        Assert.Equal(GameMessagesManage.firstDigResources, Txt("generalMessageTxt"));
        Down(4);
        // Row 4 is the last tile put in the column; the drill's arrival there shows
        // ReachEndMessage.
        Assert.Equal(GameMessagesManage.ReachEndMessage, Txt("generalMessageTxt"));
    }

    [Fact]
    public void Job06_UpgradeShop()
    {
        Begin();
        GuiManage.instance.AddMoney(30000);
        Drive("Left", () => At.x < 7.9f);
        Assert.True(Shown("StationBayBtn"));
        // FuelClick 1 picks level 1 of the fuel tank, which the panel prices at $ 650.
        Do("click GuiManage UpgradeClick", "click GuiManage FuelClick 1");
        Assert.True(Shown("UpgradePanel"));
        Assert.Equal(("$ 650", FuelUpgrade.itemDetail[1], "Buy"), (Txt("priceTxt"), Txt("itemdetailTxt"), Txt("btnTxt")));
        Do("click GuiManage BuyItems");
        Assert.Equal("Equipped", Txt("btnTxt"));
        Assert.Equal((1, 360f), (UpgradeItemIndex.fuelUp_index, Pd.StoreFuelCapacity));
        Assert.True(M(Missions.missionType.FUpgradeFuelTank).isComplete);
        Assert.Equal(1, M(Missions.missionType.MiningBotUpgrade).collect);
        // 30200 - 650 plus the reward of the fuel-tank mission that the purchase completed.
        Assert.Equal(30200 - 650 + M(Missions.missionType.FUpgradeFuelTank).reward, MoneyManage.totalMoney);
        Assert.Equal(0, PlayerMovement.playerUpgradeIndex);
        // BuyItems takes no argument, so each purchase follows the click that picks its item and
        // level.
        foreach (var buy in new[] { "FuelClick 2", "CargoClick 2", "DrillClick 1", "SpeedClick 2", "HealthClick 1", "CoolerClick 2" })
            Do("click GuiManage " + buy, "click GuiManage BuyItems");
        Assert.Equal((20, 14), (Pd.cargoCapacity, Pm.drillIndex));
        Assert.Equal((150f, 750), (Pd.healthCapacity, Pd.overHitingMeter));
        Assert.Equal(SpeedUpgrade.itemValue[2], Pm.playerSpeed);
        // The drill's upgrade index stays 0 after one purchase and becomes 1 only after this whole
        // set, and its sprite changes to match.
        Assert.Equal(1, PlayerMovement.playerUpgradeIndex);
        Assert.StartsWith("drill1_", Pm.playerSprite.sprite.name);
    }

    [Fact]
    public void Job07_RefuelAndRepair()
    {
        Play();
        Pd.fuelCapacity = 140;
        Pd.totalHealth = 80;
        Do("click GuiManage UpgradeClick");
        // With 100 of 240 fuel and 20 of 100 health missing, the station asks $ 100 to refuel and
        // $ 60 to repair.
        Assert.Equal(("$ 100", "$ 60"), (Txt("refuelPrice_Txt"), Txt("repairPrice_Txt")));
        // 140 / 240 = 0.583, compared to 3 decimals.
        Assert.Equal(140 / 240f, scene.Find("fuelBarMeter").GetComponent<Image>().fillAmount, 3);
        Do("click GuiManage RefuelClick", "click GuiManage RepairClick");
        Assert.Equal((240f, 100f), (Pd.fuelCapacity, Pd.totalHealth));
        // 200 - 100 - 60 leaves $ 40, and both prices drop to $ 0 once nothing is missing.
        Assert.Equal(("$ 0", "$ 0", "$ 40"), (Txt("refuelPrice_Txt"), Txt("repairPrice_Txt"), Txt("ttlMoneyTxt")));
    }

    [Fact]
    public void Job08_ResourceShop()
    {
        Play();
        GuiManage.instance.AddMoney(1000);
        Do("click GuiManage BazarVisitClick");
        Assert.True(Shown("BazarPanel"));
        // The shop opens on Pulse; TeleportClick then switches the detail to the Jump Beacon at $
        // 1200.
        Assert.Contains("Pulse\n$ 300", Txt("inventoryDetailTxt"));
        Do("click BazarManage TeleportClick");
        Assert.Contains("Jump Beacon\n$ 1200", Txt("inventoryDetailTxt"));
        // The owned count sits between > and < in the text, so the check finds 0 before the
        // purchase and 1 after it.
        Assert.Contains(">0<", Txt("totalItemBuyTxt"));
        Do("click BazarManage BuyInventory");
        Assert.Equal(1, InventoryManage.ttlTeleport);
        Assert.Contains(">1<", Txt("totalItemBuyTxt"));
        Assert.True(M(Missions.missionType.BazarItemsBuy).isComplete);
        // 200 + 1000 = 1200 pays for the beacon exactly, so only the BazarItemsBuy mission reward
        // is left.
        Assert.Equal(1200 - 1200 + M(Missions.missionType.BazarItemsBuy).reward, MoneyManage.totalMoney);
    }

    [Fact]
    public void Job09_InventoryInPlay()
    {
        Begin();
        // One of each of the seven items, so every use below has something to spend and every
        // counter ends at "0".
        InventoryManage.ttlPulse = InventoryManage.ttlRepair = InventoryManage.ttlFuelpack = InventoryManage.ttlSpeed = 1;
        InventoryManage.ttlTeleport = InventoryManage.ttlSeminuke = InventoryManage.ttlBigNuke = 1;
        Down(2);
        Pd.totalHealth = 50;
        Do("click GuiManage InventoryClick", "click ItemInventory OpenInventory", "wait 0.5");
        // 0.5 s lets the inventory slide in to x 345.
        Assert.Equal(345, scene.Find("inventoryItmObj").transform.localPosition.x);
        Assert.Equal("1", Txt("ttlItemTxt6"));
        Do("click ItemInventory UsePulseItem", "click ItemInventory UseRepairItem", "click ItemInventory UseFuelPackItem",
            "click ItemInventory UseSpeedItem", "click ItemInventory UseTelePortItem", "wait 0.3");
        // The pulse used at row 2 changes row 11 of the column.
        Assert.Equal(1, T(11, 15).colorIndex);
        Assert.Equal((240f, 100f), (Pd.fuelCapacity, Pd.totalHealth));
        Assert.True(PlayerMovement.isSpeedPower);
        Assert.Equal("Overdrive speed 10s", Txt("speedCounterTxt"));
        Assert.Equal(1, playerTravelPosition.isUseTeleportItem);
        // The teleport point is set where the drill stands, row 2 of column 15.
        Assert.Equal(new Vector3(15, -2, 0), scene.Find("teleporterPoint").transform.position);
        Do("click ItemInventory UseSemiNukeItem", "wait 0.3");
        // Each nuke is checked 0.3 s after use: the semi nuke changes rows 6 and 7, the big nuke
        // row 9.
        Assert.Equal((2, 1), (T(6, 15).colorIndex, T(7, 15).colorIndex));
        Do("click ItemInventory UseBigNukeItem", "wait 0.3");
        Assert.Equal(2, T(9, 15).colorIndex);
        Assert.All(Enumerable.Range(0, 7), i => Assert.Equal("0", Txt("ttlItemTxt" + i)));
        // The counter reads 10 s of overdrive, so after 10 s the speed power is off and its text
        // is empty.
        Do("wait 10");
        Assert.False(PlayerMovement.isSpeedPower);
        Assert.Equal("", Txt("speedCounterTxt"));
    }

    [Fact]
    public void Job10_Teleport()
    {
        Begin(29);
        // Emptying row 2 of column 28 opens a side path for the sideways move below.
        Put(2, 28, 0);
        InventoryManage.ttlTeleport = 1;
        // Going right until x passes 23.1 stops the drill at the teleport hub, whose button then
        // shows.
        Drive("Right", () => At.x > 23.1f);
        Assert.True(Shown("TeleportHubBtn"));
        Do("click MachineTrigger TeleportPlayer", "wait 1");
        Assert.Equal(new Vector3(29, 1, 0), At);
        Down(2);
        Do("click ItemInventory UseTelePortItem");
        // The teleport point is set at row 2 of column 29 before the drill goes left to column 28;
        // GotoTeleportPoint then brings it back to that point.
        Drive("Left", () => Pm.curentColom <= 28);
        Assert.Equal(new Vector3(28, -2, 0), At);
        Do("click GuiManage GotoTeleportPoint", "wait 1");
        Assert.Equal(new Vector3(29, -2, 0), At);
        Assert.Equal((2, 29), (Pm.currentRow, Pm.curentColom));
        Assert.False(Shown("LoadObjectForGamePlay"));
    }

    [Fact]
    public void Job11_SpecialPowers()
    {
        Begin();
        // Four power tiles go in rows 1 to 4, each used right after it is dug, plus a coal tile at
        // row 5, column 18 that the first power changes.
        Put(1, 15, 24);
        Put(2, 15, 26);
        Put(3, 15, 22);
        Put(4, 15, 23);
        Put(5, 18, 1);
        Down(1);
        Do("click PowerStart SpecialPowerClick");
        // The coal tile now reads mineValue 2, where a fresh coal tile reads 1 (Job01).
        Assert.Equal(2, T(5, 18).mineValue);
        Assert.Equal(2, T(1, 15).colorIndex);
        Down(2);
        Do("click PowerStart SpecialPowerClick");
        Assert.True(SpecialPower.isSuperChargeSpecial);
        Down(3);
        Do("click PowerStart SpecialPowerClick", "wait 0.3");
        Assert.Equal(1, T(12, 15).colorIndex);
        Down(4);
        // Down is pressed and released right after the fourth power so that rows 5 to 8 below it
        // are cut.
        Do("click PowerStart SpecialPowerClick", "press Down", "release Down");
        Assert.True(SpecialPower.isLaserSpecial);
        Assert.All(Enumerable.Range(5, 4), r => Assert.Equal(2, T(r, 15).colorIndex));
        Assert.True(M(Missions.missionType.ActiveSpecialPower).isComplete);
        // The four powers used give the AllSPUSeFirst mission a count of 4.
        Assert.Equal(4, M(Missions.missionType.AllSPUSeFirst).collect);
        Do("wait 10");
        // 10 s later both timed powers are off.
        Assert.False(SpecialPower.isLaserSpecial || SpecialPower.isSuperChargeSpecial);
    }

    [Fact]
    public void Job12_MazeBonusRound()
    {
        Begin();
        Put(1, 15, 25);
        Down(1);
        Do("click PowerStart SpecialPowerClick", "wait 0.1");
        int money = MoneyManage.totalMoney;
        Assert.True(SpecialPower.isMazeSpecial);
        // The maze round moves the drill to (101, -1, 0), away from the main grid, with a 30 s
        // timer.
        Assert.Equal(new Vector3(101, -1, 0), At);
        Assert.Equal("Time Left 30 sec", Txt("mazeTimerTxt"));
        Drive("Right", () => Pm.MazecurentColom >= 15);
        Assert.Equal(money + 3 * 20, MoneyManage.totalMoney);
        Drive("Down", () => Pm.MazecurrentRow >= 2);
        Drive("Left", () => Pm.MazecurentColom <= 12);
        Assert.Equal(money + 5 * 20, MoneyManage.totalMoney);
        Assert.False(SpecialPower.isMazeSpecial);
        // When the round ends, the drill is back at row 1, column 15 where the power was used, and
        // the timer text is cleared.
        Assert.Equal(new Vector3(15, -1, 0), At);
        Assert.Equal("", Txt("mazeTimerTxt"));
        Assert.True(scene.Find("Coin0").activeSelf);
        Assert.Equal(1, MazeGridSpawner._instance.gridRowsContainer[0].gridRows[1].tiles[5].colorIndex);
        Do("wait 2");
        Assert.False(Shown("LoadObjectForGamePlay"));
    }

    [Fact]
    public void Job13_Missions()
    {
        Begin();
        int[] content = { 1, 1, 1, 3, 3 };
        for (int r = 0; r < content.Length; r++) Put(r, 15, content[r]);
        Down(1);
        Do("wait 1");
        var coal = M(Missions.missionType.Coalcollect);
        Assert.True(coal.isComplete);
        // Only the mission reward is added to the starting 200; nothing is sold.
        Assert.Equal(200 + coal.reward, MoneyManage.totalMoney);
        Assert.Equal(("Coalcollect", "$ " + coal.reward), (Txt("missionTitle"), Txt("missionReward")));
        Assert.Equal(0, Y("MissionPopup"));
        // Digging rows 2 to 4 collects both code-3 tiles, which completes MetalCollect.
        Down(4);
        Assert.Equal(200 + coal.reward + M(Missions.missionType.MetalCollect).reward, MoneyManage.totalMoney);
        Do("wait 0.8");
        Assert.Equal("MetalCollect", Txt("missionTitle"));
        Do("wait 3");
        // 3 s after showing, the mission popup has gone back to 1050.
        Assert.Equal(1050, Y("MissionPopup"));
        Do("click GuiManage MissionClick");
        Assert.True(Shown("MissionPanel"));
        // The list holds one entry per mission.
        Assert.Equal(MissionManage.instance.missionObj.Count, scene.Find("MissionList").transform.childCount);
        Assert.Equal(("MetalCollect", "2/2"), (Txt("msnTitle"), Txt("msnPogress")));
        // Toggle 1 selects the coal mission, so its title, detail and 2/2 progress show and its
        // bar is full.
        Do("toggle 1");
        Assert.Equal(("Coalcollect", coal.missionDetail, "2/2"), (Txt("msnTitle"), Txt("msnDetail"), Txt("msnPogress")));
        Assert.Equal(1, scene.Find("msnFill").GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void Job14_DailyReward()
    {
        Play();
        Assert.True(Shown("DailyReward"));
        Assert.Equal(0, Y("DailyReward"));
        // A first start counts as reward day 1; claiming it turns $ 200 into $ 300.
        Assert.Equal(1, PlayerPrefs.GetInt("RewardDay"));
        Do("click DailyRewardmanage GetReward", "wait 1");
        Assert.Equal("$ 300", Txt("ttlMoneyTxt"));
        Assert.Equal(1550, Y("DailyReward"));
        // The stored play date is set 25 hours back, so the next start counts as a new day and
        // moves to day 2, which pays 200 more: $ 500.
        PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now.AddHours(-25)));
        Restart();
        Play();
        Assert.Equal(2, PlayerPrefs.GetInt("RewardDay"));
        Do("wait 0.5");
        Assert.Equal(0, Y("DailyReward"));
        Assert.True(Shown("dayStamp1") && Shown("dayStamp2"));
        Do("click DailyRewardmanage GetReward");
        Assert.Equal("$ 500", Txt("ttlMoneyTxt"));
    }

    [Fact]
    public void Job15_Messages()
    {
        Play();
        Assert.Equal(GameMessagesManage.welcomeMessage[0], Txt("generalMessageTxt"));
        Assert.True(Shown("SkipBtn"));
        // Back moves on to the second welcome message; SkipTutorial then stores GamePopShow and
        // sends the popup away.
        Do("click GeneralMessagePopUp GeneralPopUpBack", "wait 1");
        Assert.Equal(GameMessagesManage.welcomeMessage[1], Txt("generalMessageTxt"));
        Assert.Equal(0, Y("GeneralMessagePopup"));
        Do("click GeneralMessagePopUp SkipTutorial", "wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("GamePopShow"));
        Assert.Equal(1050, Y("GeneralMessagePopup"));
        Assert.False(Shown("SkipBtn"));
        Drive("Left", () => At.x < 3.9f);
        // Passing the buildings on the way left to x 4 sets the sell, upgrade and mission message
        // flags, and the drill stops at the mission junction.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "SellMessage", "UpgradeMessage", "MissionMessage" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal(("MISSION JUNCTION", GameMessagesManage.MachienMessage[0]), (Txt("generalTitleTxt"), Txt("generalMessageTxt")));
        Assert.Equal(0, Y("GeneralMessagePopup"));
        Assert.True(Shown("MissionJunctionBtn"));
        Assert.False(Shown("StationBayBtn"));
    }

    [Fact]
    public void Job16_SaveAndQuit()
    {
        Begin();
        Put(0, 15, 1);
        GuiManage.instance.AddMoney(1000);
        InventoryManage.ttlPulse = 2;
        InventoryManage.ttlTeleport = 1;
        // The fuel upgrade is bought before the drill goes down, so the save below holds a changed
        // upgrade, money, inventory, cargo, dug tiles and teleport point together.
        Do("click GuiManage UpgradeClick", "click GuiManage FuelClick 1", "click GuiManage BuyItems");
        Down(1);
        Do("click ItemInventory UseTelePortItem", "click GuiManage PauseClick", "click GuiManage SaveVisitClick", "wait 0.5");
        Assert.True(Shown("SavingLoadObj"));
        Do("wait 2");
        Assert.False(Shown("SavingLoadObj"));
        int money = MoneyManage.totalMoney;
        // Money is read after saving and before quitting, and after Restart and Play it must be
        // exactly the same.
        Do("click GuiManage QuitClick");
        Assert.True(Shown("MainMenu"));
        Restart();
        Play();
        Assert.Equal("$ " + money, Txt("ttlMoneyTxt"));
        Assert.Equal((1, 360f), (UpgradeItemIndex.fuelUp_index, Pd.StoreFuelCapacity));
        Assert.Equal((2, 0), (InventoryManage.ttlPulse, InventoryManage.ttlTeleport));
        Assert.Equal((1, 1), (Pd.MineItem[0], Pd.totalItemStore));
        Assert.Equal(1, M(Missions.missionType.Coalcollect).collect);
        // Rows 0 and 1 were dug (colorIndex 2) while row 4 keeps colorIndex 1.
        Assert.Equal((2, 2, 1), (T(0, 15).colorIndex, T(1, 15).colorIndex, T(4, 15).colorIndex));
        Assert.Equal(new Vector3(15, -1, 0), scene.Find("teleporterPoint").transform.position);
        Assert.Equal(1, playerTravelPosition.isUseTeleportItem);
    }

    [Fact]
    public void Job17_PauseAndSound()
    {
        Play();
        // Time.timeScale is 0 while paused, so holding Down does not move the drill from the
        // start.
        Do("click GuiManage PauseClick", "press Down", "wait 1");
        Assert.True(Shown("PausePopUp"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new Vector3(15, 1, 0), At);
        Do("toggle GuiManage.soundTgl", "toggle GuiManage.musicTgl");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music")));
        Assert.True(Shown("soundOff") && Shown("musicOff"));
        // Down is still held when the game resumes, so the drill moves down (y below 1) before the
        // key is released.
        Do("click GuiManage ResumeClick", "wait 0.5", "release Down");
        Assert.False(Shown("PausePopUp"));
        Assert.True(At.y < 1);
        // After a restart both toggles are still off and both audio sources are muted, so the
        // settings were stored.
        Restart();
        Play();
        Do("click GuiManage PauseClick");
        Assert.False(GuiManage.instance.soundTgl.isOn || GuiManage.instance.musicTgl.isOn);
        Assert.True(Shown("soundOff") && Shown("musicOff"));
        Assert.True(AudioManager.instance.background.mute && AudioManager.instance.playerSource.mute);
    }

    [Fact]
    public void Job18_HudHelpers()
    {
        Do("wait 1.5");
        // The play button is larger than 1 on the menu and back to exactly 1 once play starts.
        Assert.True(scene.Find("PlayBtn").transform.localScale.x > 1);
        Play();
        Assert.Equal(1, scene.Find("PlayBtn").transform.localScale.x);
        float size = GuiManage.instance.minimap_Cam.orthographicSize;
        Do("click GuiManage MinimapClick", "click GuiManage ZoomIn", "click GuiManage InventoryClick", "wait 0.5");
        Assert.Equal(-42, scene.Find("minimapObj").transform.localPosition.x);
        // One ZoomIn lowers the minimap camera's orthographic size by 2.
        Assert.Equal(size - 2, GuiManage.instance.minimap_Cam.orthographicSize);
        Assert.Equal(345, scene.Find("inventoryItmObj").transform.localPosition.x);
        Do("click GuiManage MinimapClick", "wait 0.5");
        Assert.Equal(340, scene.Find("minimapObj").transform.localPosition.x);
        var cam = scene.Find("Main Camera").transform;
        // One finger moves by (100, 50) while a second stays still, and one frame later the main
        // camera stands at (14, 0.5, -10).
        Input.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(100, 50) }, new Touch { phase = TouchPhase.Stationary });
        Do("wait 0.02");
        // The touches are cleared so that later frames see none.
        Input.SetTouches();
        Assert.Equal(new Vector3(14, 0.5f, -10), cam.position);
        Do("click GuiManage MissionClick", "click DynamicScrollView SetContentHeight");
        // 32 * 50 + 31 * 10 = 1910 is the height expected for the mission list.
        Assert.Equal(new Vector2(933, 32 * 50 + 31 * 10), ((RectTransform)scene.Find("MissionList").transform).sizeDelta);
        Do("click GridMap CreateGridMap");
        Assert.Contains(T(0, 0), GridMap.instance.tiles);
    }

    [Fact]
    public void Job19_Account()
    {
        string user = Unique("ann");
        Register(user);
        Assert.True(PlayerLoginData.isLogin);
        Assert.Equal("User name : " + user, Txt("userName"));
        Assert.True(Shown("LogOutBtn"));
        Do("click RegisterData LogOut");
        Assert.False(PlayerLoginData.isLogin);
        Assert.True(Shown("LogInBtn"));
        // Logging in with the same name and pw123 succeeds and stores the name in UserNameLogin.
        Do("type RegisterData.loginField[0] " + user, "type RegisterData.loginField[1] pw123", "click RegisterData LoginClick", "wait 0.1");
        Assert.True(PlayerLoginData.isLogin);
        Assert.Equal("User name : " + user, Txt("userName"));
        Assert.Equal(user, PlayerPrefs.GetString("UserNameLogin"));
        // LoginPanel is opened again after logging out, so the wrong password is sent from the
        // login form.
        Do("click RegisterData LogOut", "open LoginPanel", "type RegisterData.loginField[0] " + user, "type RegisterData.loginField[1] wrong", "click RegisterData LoginClick", "wait 0.1");
        Assert.True(Shown("loginWarnTxt"));
        Assert.Equal("Wrong password", Txt("loginWarnTxt"));
        Do("type RegisterData.forgotPwdField[0] " + user + "@mail.test", "click RegisterData ForgotPwdClick", "wait 0.1");
        Assert.True(Shown("forgotWarnTxt"));
        Assert.Equal("Password reset mail sent to " + user + "@mail.test", Txt("forgotWarnTxt"));
        // A correct login before Restart leaves a stored login, so the next start is signed in
        // without typing.
        Do("type RegisterData.loginField[1] pw123", "click RegisterData LoginClick", "wait 0.1");
        Restart();
        Do("wait 1.5");
        Assert.True(PlayerLoginData.isLogin);
        Assert.Equal("User name : " + user, Txt("userName"));
        Do("click RegisterData LogOut");
        // Logging out clears the stored name.
        Assert.Equal("", PlayerPrefs.GetString("UserNameLogin"));
    }

    [Fact]
    public void Job20_FacebookLogin()
    {
        // An empty prefix leaves just eight hex characters, used as a fresh Facebook id.
        string id = Unique("");
        Facebook.Unity.FB.SetAccount(id, "Kim " + id, "Kim", "Park", "kim" + id + "@mail.test");
        Do("wait 1", "click RegisterData FacebookBtnClickEvent", "wait 0.1");
        Assert.True(Logged("FB: signed in as Kim " + id));
        Assert.True(PlayerLoginData.isLogin);
        Assert.Equal("User name : Kim " + id, Txt("userName"));
        Assert.True(Shown("LogOutBtn"));
        Restart();
        Do("wait 1.5");
        // After Restart the Facebook session and the game login both come back, and logging out
        // ends both.
        Assert.True(Facebook.Unity.FB.IsLoggedIn && PlayerLoginData.isLogin);
        Assert.Equal("User name : Kim " + id, Txt("userName"));
        Do("click RegisterData LogOut");
        Assert.False(Facebook.Unity.FB.IsLoggedIn || PlayerLoginData.isLogin);
        // Signed in again with the email permission declined: the profile comes without an email.
        Facebook.Unity.FB.LogInWithReadPermissions(new[] { "public_profile" });
        // Even without an email in the profile, the next start still signs in.
        Restart();
        Do("wait 1.5");
        Assert.True(PlayerLoginData.isLogin);
    }

    [Fact]
    public void Job21_CoinsWithTheServer()
    {
        string user = Unique("bo");
        Register(user);
        Play();
        // Payments are switched on only after registering, so the coin pack is paid for.
        Prime31.IAP.payForTests = true;
        Do("click InAppPurchseManage BuyPack1", "wait 0.1");
        Assert.Equal(25200, MoneyManage.totalMoney);
        // The pack adds 25000 both to the game's money (200 + 25000) and to the account's coins on
        // the server.
        Assert.Equal(25000, PlayerLoginData.totalCoins);
        // The level-1 fuel tank at $ 650 is paid here through BuyItemUpgrade, which also takes it
        // from the account's coins.
        Do("click GuiManage UpgradeClick", "click GuiManage FuelClick 1", "click GuiManage BuyItemUpgrade 1", "wait 0.1");
        Assert.Equal((1, 360f), (UpgradeItemIndex.fuelUp_index, Pd.StoreFuelCapacity));
        Assert.Equal(25200 - 650 + M(Missions.missionType.FUpgradeFuelTank).reward, MoneyManage.totalMoney);
        Do("type GamePlayLogin.loginField[0] " + user, "type GamePlayLogin.loginField[1] pw123", "click GamePlayLogin LoginClick", "wait 0.1");
        // 25000 - 650 = 24350 coins after signing in through the game's login form, and the same
        // after a restart.
        Assert.Equal(25000 - 650, PlayerLoginData.totalCoins);
        Restart();
        Do("wait 1.5");
        Assert.Equal(25000 - 650, PlayerLoginData.totalCoins);
    }

    [Fact]
    public void Job22_InAppPurchases()
    {
        Play();
        // Without an account, buying a pack opens the login panel.
        Do("click InAppPurchseManage BuyPack1");
        Assert.True(Shown("GameLoginPanel"));
        // Payments are still off, so both purchases fail with a logged error, and money and
        // RemoveAds stay as they were.
        Do("click InAppPurchseManage BuyPack1", "click InAppPurchseManage RemoveAds");
        Assert.True(Logged("purchase error"));
        Assert.Equal((200, 0), (MoneyManage.totalMoney, PlayerPrefs.GetInt("RemoveAds")));
        Prime31.IAP.payForTests = true;
        Do("click InAppPurchseManage BuyPack2", "click InAppPurchseManage BuyPack3", "click InAppPurchseManage RestoreTransaction");
        // 200 + 125000 + 225000 = 350200 for packs 2 and 3; after the restore RemoveAds reads 1
        // and the success popup shows.
        Assert.Equal(200 + 125000 + 225000, MoneyManage.totalMoney);
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.True(Shown("RestoreSuccessPopUp"));
    }

    [Fact]
    public void Job23_WatchAdForFuel()
    {
        Begin();
        // RemoveAds is set to 0 here so the offer to watch an ad is made.
        PlayerPrefs.SetInt("RemoveAds", 0);
        // 52 - 4 = 48 after the first dig brings up the low-fuel message; watching the ad adds
        // 120, giving 168.
        Pd.fuelCapacity = 52;
        Down(0);
        Assert.Equal(GameMessagesManage.lowFuelMessage, Txt("generalMessageTxt"));
        Do("click GeneralMessagePopUp GeneralPopUpBack", "wait 0.5");
        Assert.Equal(0, Y("WatchAdPopup"));
        // Waits the stub ad's full length plus 0.5 s, so the reward is paid and the popup is gone.
        Do("click UnityAdvertise ShowRewardedAd", "wait " + (Advertisement.adLength + 0.5f));
        Assert.Equal(48 + 120, Pd.fuelCapacity);
        Assert.Equal(1050, Y("WatchAdPopup"));
    }

    [Fact]
    public void Job24_Leaderboard()
    {
        Play();
        Assert.True(Logged("Social: local user signed in"));
        // Play reports the starting 200 as the money score, and after the daily reward the 300 is
        // reported and shown in the board.
        Assert.True(Logged("PlayGames: score 200 reported to money"));
        Do("click DailyRewardmanage GetReward", "click LeaderboardManage ShowLeaderboard");
        Assert.True(Logged("PlayGames: score 300 reported to money"));
        Assert.Matches(@"PlayGames: leaderboard money: .*\. 300\b", log.Last(l => l.StartsWith("PlayGames: leaderboard")));
    }

    [Fact]
    public void Job25_RateAndFeedback()
    {
        // A choice made before any dialog is open only logs that none is showing; RateApp then
        // opens the dialog and DECLINED is picked.
        Do("wait 1", "rate RATED", "click RateManage RateApp", "rate DECLINED");
        Assert.True(Logged("no rate dialog is showing") && Logged("Rate dialog: ") && Logged("Declined Option pickied"));
        // The second time RATED is picked, which opens the store page, and then MailOpen leaves a
        // mailto link as the last log line.
        Do("click RateManage RateApp", "rate RATED", "click RateManage MailOpen");
        Assert.True(Logged("OpenURL: market://details?id=com.valrenia.jackminer") && Logged("Rate Option pickied"));
        Assert.Matches(@"^OpenURL: mailto:\?subject=\S+&body=%20$", log.Last());
    }

    [Fact]
    public void Job26_Share()
    {
        Do("wait 1", "click Custom_Sharing Share");
        string file = Path.Combine(Application.persistentDataPath, "screenshot.png");
        // Bytes 1 to 3 of a PNG file read "PNG" in ASCII, so this checks that the screenshot was
        // written as PNG.
        Assert.Equal("PNG", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(file), 1, 3));
        Assert.True(Logged("Sharing with iamges"));
        // The last intent logged must be a send of an image type carrying the screenshot file.
        var intent = log.Last(l => l.StartsWith("startActivity: "));
        Assert.Contains("act=android.intent.action.SEND typ=image/*", intent);
        Assert.Contains("android.intent.extra.STREAM=file://" + file, intent);
    }

    [Fact]
    public void Job27_InternetCheck()
    {
        Do("wait 0.1");
        Assert.True(CheckInter.instance.internetAvailabelStatus);
        string server = CheckInter.instance.checkAddress;
        // FreePort closes its listener before returning, so nothing answers on that port and the
        // check turns false within 2 s; putting the old address back makes it true again.
        CheckInter.instance.checkAddress = "http://127.0.0.1:" + Stubs.GameServer.FreePort() + "/";
        Do("wait 2");
        Assert.False(CheckInter.instance.internetAvailabelStatus);
        CheckInter.instance.checkAddress = server;
        Do("wait 2");
        Assert.True(CheckInter.instance.internetAvailabelStatus);
    }

    [Fact]
    public void Job28_FormValidation()
    {
        // With a name and password given, the malformed email is the error reported.
        Do("wait 1", "type Validation.signup_usenameField ann", "type Validation.signup_passField pw", "type Validation.signup_emailField ann-at-mail", "click Validation RegisterClick");
        Assert.Equal("please enter valid email address", Txt("validation_txt"));
        // The sign-in and forgot-password forms are still empty, so each reports its first missing
        // field.
        Do("click Validation SignInClick");
        Assert.Equal("Please enter username", Txt("validation_txt"));
        Do("click Validation ForgotSendClick");
        Assert.Equal("Please enter email", Txt("validation_txt"));
    }

    [Fact]
    public void Job29_SellAtTheMetallurgySite()
    {
        Begin();
        Put(0, 15, 1);
        Put(1, 15, 1);
        Put(2, 15, 3);
        // Rows 0 and 1 hold coal and row 2 metal; the drill digs them, comes back up to the
        // surface and goes left to the metallurgy site.
        Down(2);
        Drive("Up", () => At.y > 0.1f);
        Drive("Left", () => At.x < 11.9f);
        Assert.True(Shown("MetallurgySiteBtn"));
        Do("click GuiManage SellVisitClick");
        var sell = scene.Get<MineralSellData>();
        // Coal 2 at $ 15 = $ 30 and metal 1 at $ 40 = $ 40, totalling $ 70.
        Assert.Equal(("Coal\nMetal\nTotal", "2\n1\n", "$ 15\n$ 40\n", "$ 30\n$ 40\n$ 70"),
            (sell.mineralNameTxt.text, sell.mineralQuantityTxt.text, sell.mineralValueTxt.text, sell.mineralTotalTxt.text));
        int money = MoneyManage.totalMoney;
        Do("click MineralSellData SellClick");
        Assert.Equal((money + 70, 0, 0), (MoneyManage.totalMoney, Pd.totalItemStore, Pd.MineItem.Sum()));
        Assert.Equal(("Total", "$ 0"), (sell.mineralNameTxt.text, sell.mineralTotalTxt.text));
        // Selling again with an empty cargo leaves the money unchanged.
        Do("click MineralSellData SellClick");
        Assert.Equal(money + 70, MoneyManage.totalMoney);
    }
}
