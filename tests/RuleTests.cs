/*
 * Exercises the game's rules by driving a running scene through GameTest's Do, Play and Restart
 * helpers, then checking the singletons' state. The rules covered include digging, fuel, recovery
 * costs, mission payouts, shop gates, daily rewards, form messages, saving, server replies and the
 * special items. Each fact starts from Play or a short wait, then seeds tiles or money directly.
 * After that it acts only through scripted presses, clicks and typing, so the game's own code
 * paths do the work. Put and Step are the shared building blocks: Put writes a tile's saved
 * content and colour and lets the tile rebuild itself, and Step moves the player one tile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using T = Missions.missionType;

/// <summary>The rules the jobs rest on: their branches, refusals and edges.</summary>
public class RuleTests : GameTest
{
    static PlayerData Pd => PlayerData.instance;
    static PlayerMovement Pm => PlayerMovement.instance;
    static GeneralMessagePopUp Popup => GeneralMessagePopUp._instance;
    /// <summary>
    /// Grid access is row first, then column; every fact digs straight down column 15.
    /// </summary>
    static NewGridTile Tile(int r, int c) => NewGridSpawner.instance.gridRowsContainer.gridRows[r].tiles[c];
    /// <summary>
    /// Returns null when no mission has that index, so a missing mission fails at the first field
    /// read.
    /// </summary>
    static Missions Mission(T t) => MissionManage.instance.missionObj.Find(m => m.missionIndex == t);

    // The tile's saved content and dig state, then the game's own set-up of the tile from them.
    static NewGridTile Put(int r, int c, int content, int color = 1)
    {
        // Writes into MineData by the tile's own index rather than (r, c), because TileSet
        // rebuilds the tile from these saved arrays.
        var t = Tile(r, c);
        MineData.instance.mineTileNo[t.tileIndex] = content;
        MineData.instance.mineColorIndex[t.tileIndex] = color;
        t.TileSet();
        return t;
    }

    // One press of an arrow (one frame held), then time for the step to end.
    void Step(string dir, string wait = "1.2") { Do("press " + dir, "wait 0.02", "release " + dir, "wait " + wait); }

    /// <summary>
    /// The level click selects the upgrade tier and BuyItems buys whatever is selected, so the two
    /// must come in this order.
    /// </summary>
    void Buy(string line, int level) { Do("click GuiManage " + line + "Click " + level, "click GuiManage BuyItems"); }

    [Fact]
    public void StoneNeedsADrillAboveItsHardnessAndCostsHealth()
    {
        Play();
        // Row 0 is empty so the first step only digs; row 1 holds content 13 and row 2 content 14,
        // which need drill indices above them.
        Put(0, 15, 0); Put(1, 15, 13); Put(2, 15, 14);
        var sounds = AudioManager.instance.playerSource.played;
        // The first Down from the start lands on row 0, where the player's y is 0.
        Step("Down");
        Assert.Equal(0, Pm.currentRow);
        float fuel = Pd.fuelCapacity;
        sounds.Clear();
        // A refused step plays the collapse sound and leaves row, position and fuel exactly as
        // they were; a shorter wait is enough because no move happens.
        Step("Down", "0.5");
        Assert.Contains("wallCollaps", sounds);
        Assert.Equal(0, Pm.currentRow);
        Assert.Equal(0f, Pm.transform.position.y);
        Assert.Equal(fuel, Pd.fuelCapacity);

        // The balance exactly covers drill levels 1 and 2, so each purchase must charge exactly
        // its price.
        MoneyManage.totalMoney = DrillUpgrade.itemPrice[1] + DrillUpgrade.itemPrice[2];
        Buy("Drill", 1);
        // Drill level 1 gives index 14, which is above 13, so row 1 now opens and costs 5 health
        // (100 to 95).
        Assert.Equal(14, Pm.drillIndex);
        Step("Down");
        Assert.Equal(1, Pm.currentRow);
        Assert.Equal(95f, Pd.totalHealth);
        Assert.False(Tile(1, 15).isStone);
        sounds.Clear();
        Step("Down", "0.5");
        Assert.Contains("wallCollaps", sounds);
        Assert.Equal(1, Pm.currentRow);

        // Level 2 gives index 15, above 14; breaking this harder stone costs 10 health (95 to 85).
        Buy("Drill", 2);
        Assert.Equal(15, Pm.drillIndex);
        Step("Down");
        Assert.Equal(2, Pm.currentRow);
        Assert.Equal(85f, Pd.totalHealth);
    }

    [Fact]
    public void DugTilesGiveNothingCostLessFuelAndNeverTurnBack()
    {
        Play();
        // Content 3 on the top row shows the surface sprite rather than a mineral, so this Put
        // checks the sprite choice before row 0 is reset to empty.
        var top = Put(0, 15, 3);
        Assert.Equal("surfaceTop", top.GetComponent<SpriteRenderer>().sprite.name);
        Put(0, 15, 0);
        // Colour 2 marks the tile as already dug, so the ore's content must not be paid out when
        // the player passes.
        var ore = Put(1, 15, 3, 2);
        Assert.Equal("mineral3", ore.GetComponent<SpriteRenderer>().sprite.name);
        Put(2, 15, 13, 2);
        Put(4, 15, 0, 2);
        Put(5, 15, 0, 0);
        float fuel = Pd.fuelCapacity;
        // A fresh dig costs 4 fuel; the next two steps pass through dug rows at 2 each, so the
        // total after row 2 is 4 + 2 + 2 = 8.
        Step("Down");
        Assert.Equal(fuel - 4, Pd.fuelCapacity);
        Assert.Equal(2, Tile(0, 15).colorIndex);
        Step("Down");
        Step("Down");
        // Row 2 holds stone content 13 with the starting drill, yet the player enters it, because
        // dug stone no longer blocks.
        Assert.Equal(2, Pm.currentRow);
        Assert.Equal(fuel - 8, Pd.fuelCapacity);
        Assert.Equal(0, Pd.totalItemStore);
        Assert.Equal(0, ore.mineValue);
        Assert.False(ore.isMine);
        Assert.Equal(100f, Pd.totalHealth);
        // Passing dug ore adds nothing to cargo, health or the metal mission, and the ore tile is
        // left at value 0 and not a mine.
        Assert.Equal(0, Mission(T.MetalCollect).collect);
        // Rows 4 and 5 are never reached: the dug tile keeps colour 2, and the one saved with
        // colour 0 reads back as 1.
        Assert.Equal(2, Tile(4, 15).colorIndex);
        Assert.Equal(1, Tile(5, 15).colorIndex);
    }

    [Fact]
    public void EmptyFuelEndsTheRunAtTheStepsEndWithAPaidRecovery()
    {
        Play();
        Put(0, 15, 1);
        MoneyManage.totalMoney = 1000;
        // 4 fuel is exactly one fresh dig, so the step empties the tank; the recovery waits until
        // the step has finished.
        Pd.fuelCapacity = 4;
        Pd.totalHealth = 90;
        Step("Down");
        Assert.Equal(0f, Pd.fuelCapacity);
        Assert.Equal(0f, Pm.transform.position.y);
        // The coal mined on the emptying step still reaches cargo before the recovery empties it
        // again.
        Assert.Equal(1, Pd.totalItemStore);
        Do("wait 1");
        // Recovery is billed per missing unit: 240 fuel at 1 each plus 10 health at 3 each, so
        // 1000 - 240 - 30 = 730.
        Assert.Equal(1000 - 240 * 1 - 10 * 3, MoneyManage.totalMoney);
        Assert.Equal(240f, Pd.fuelCapacity);
        Assert.Equal(100f, Pd.totalHealth);
        Assert.Equal(0, Pd.totalItemStore);
        Assert.Equal(0, Pd.MineItem.Sum());
        // The player is put back at y 1, one unit above row 0.
        Assert.Equal(1f, Pm.transform.position.y);
        // The saved item string is eleven comma-separated zeros, matching the emptied MineItem
        // array.
        Assert.Equal(string.Join(",", new int[11]), PlayerPrefs.GetString("MineItemData"));
        Assert.Equal(MoneyManage.totalMoney, PlayerPrefs.GetInt("SaveMoney"));
        Do("wait 2.2");
        // The after-recovery message appears only after the extra wait, not together with the
        // recovery itself.
        Assert.Equal(GameMessagesManage.afterRecoveryMessage, Popup.generalMessageTxt.text);
        Do("click GeneralMessagePopUp SkipTutorial", "wait 0.5");

        // With only 100 money and a larger bill, the recovery takes the whole balance to 0 and
        // still fills the tank to 240.
        MoneyManage.totalMoney = 100;
        Pd.fuelCapacity = 2;
        Step("Down");
        Do("wait 3.5");
        Assert.Equal(0, MoneyManage.totalMoney);
        Assert.Equal(240f, Pd.fuelCapacity);
        // The popup must not be shown after this second recovery: it stays at an anchored y of
        // 1000 or more.
        Assert.True(((RectTransform)Popup.generalMessageShowPopup.transform).anchoredPosition.y >= 1000);
    }

    [Fact]
    public void MissionsCompleteOnTheExactTotalArePaidOnceAndPopUpInOrder()
    {
        Play();
        MoneyManage.totalMoney = 100000;
        // Six purchases in all; the subtractions below match their prices in this order: 4200,
        // 2000, 1000, 5000, 25000, 1000.
        Buy("Fuel", 2);
        Buy("Drill", 1);
        Buy("Cargo", 1);
        Buy("Cargo", 2);
        // The fuel-tank mission's count grows by the bought level, 2 and then 5, yet never
        // completes on these totals.
        Assert.Equal(2, Mission(T.FUpgradeFuelTank).collect);
        Assert.False(Mission(T.FUpgradeFuelTank).isComplete);
        Assert.True(Mission(T.FUpgradeDrill).isComplete);
        Assert.Equal(1, Mission(T.FUpgradeCargo).collect);
        Assert.Equal(1, Mission(T.MiningBotUpgrade).collect);
        Buy("Fuel", 3);
        Assert.Equal(5, Mission(T.FUpgradeFuelTank).collect);
        Assert.False(Mission(T.FUpgradeFuelTank).isComplete);
        Buy("Cooler", 1);
        Assert.True(Mission(T.MiningBotUpgrade).isComplete);
        // Only the four missions that completed are summed, so each reward must be paid exactly
        // once.
        int paid = new[] { T.FUpgradeDrill, T.FUpgradeCargo, T.FUpgradeCooler, T.MiningBotUpgrade }.Sum(t => Mission(t).reward);
        Assert.Equal(100000 - 4200 - 2000 - 1000 - 5000 - 25000 - 1000 + paid, MoneyManage.totalMoney);

        var shown = new List<string>();
        // Steps 600 frames and records each change of the shown title, so the expected list is the
        // popup order, starting from the blank title.
        for (int i = 0; i < 600; i++)
        {
            Engine.Step();
            string s = GuiManage.instance.missionTitle.text;
            if (shown.LastOrDefault() != s) shown.Add(s);
        }
        Assert.Equal(new[] { "", "FUpgradeDrill", "FUpgradeCargo", "FUpgradeCooler", "MiningBotUpgrade" }, shown);
    }

    [Fact]
    public void StationBayPricesTheMissingAmountAndGatesTheBuyButton()
    {
        Play();
        var g = GuiManage.instance;
        Pd.fuelCapacity = 230.5f;
        Pd.totalHealth = 96.4f;
        MoneyManage.totalMoney = 9;
        Do("click GuiManage UpgradeClick");
        Assert.Equal("$ 9", g.refuelPrice_Txt.text);
        // Prices come from the missing amount: 240 - 230.5 = 9.5 fuel shows $ 9, and 3.6 health at
        // 3 each is 10.8, shown as $ 10.
        Assert.Equal("$ 10", g.repairPrice_Txt.text);
        // A balance of 9 covers the $ 9 refuel but not the $ 10 repair, so the repair must change
        // nothing.
        Do("click GuiManage RepairClick");
        Assert.Equal(96.4f, Pd.totalHealth);
        Assert.Equal(9, MoneyManage.totalMoney);
        Do("click GuiManage RefuelClick");
        Assert.Equal(240f, Pd.fuelCapacity);
        Assert.Equal(0, MoneyManage.totalMoney);
        Assert.Equal("$ 0", g.refuelPrice_Txt.text);

        MoneyManage.totalMoney = CargoUpgrade.itemPrice[2];
        Buy("Cargo", 2);
        Assert.Equal(2, UpgradeItemIndex.cargoUp_index);
        // Levels at or below the equipped cargo level show Equipped with the button disabled.
        foreach (int level in new[] { 1, 2 })
        {
            Do("click GuiManage CargoClick " + level);
            Assert.Equal("Equipped", g.btnTxt.text);
            Assert.False(g.buyBtn.interactable);
        }
        // One coin short: the click on BuyItems is refused and the level stays 2; at the exact
        // price the button becomes active.
        MoneyManage.totalMoney = CargoUpgrade.itemPrice[3] - 1;
        Do("click GuiManage CargoClick 3", "click GuiManage BuyItems");
        Assert.Equal("Buy", g.btnTxt.text);
        Assert.False(g.buyBtn.interactable);
        Assert.Equal(2, UpgradeItemIndex.cargoUp_index);
        MoneyManage.totalMoney = CargoUpgrade.itemPrice[3];
        Do("click GuiManage CargoClick 3");
        Assert.Equal("Buy", g.btnTxt.text);
        Assert.True(g.buyBtn.interactable);
    }

    [Fact]
    public void ResourceShopSellsOnlyWhenTheBalanceCoversThePrice()
    {
        Play();
        Do("click GuiManage BazarVisitClick", "click BazarManage RepairClick");
        // One coin below the repair price gives the store message and leaves both the stock and
        // the money untouched.
        MoneyManage.totalMoney = InventoryManage.repairPrice - 1;
        Do("click BazarManage BuyInventory");
        Assert.Equal("Not Enough Coins Please visit Store", Popup.generalMessageTxt.text);
        Assert.Equal(0, InventoryManage.ttlRepair);
        Assert.Equal(InventoryManage.repairPrice - 1, MoneyManage.totalMoney);
        MoneyManage.totalMoney = InventoryManage.repairPrice;
        Do("click BazarManage BuyInventory");
        Assert.Equal(1, InventoryManage.ttlRepair);
        // After paying exactly the price, the only money left is the reward from the bazaar-items
        // mission.
        Assert.Equal(Mission(T.BazarItemsBuy).reward, MoneyManage.totalMoney);
    }

    [Fact]
    public void DailyRewardCountsConsecutiveDaysAndStartsOverAfterAMissedOne()
    {
        Play();
        var daily = DailyRewardmanage._instance;
        Assert.True(daily.dailyRewardObj.activeSelf);
        // A first play counts as day 1, shows the reward panel, and pays 100.
        Assert.Equal(1, PlayerPrefs.GetInt("RewardDay"));
        int money = MoneyManage.totalMoney;
        Do("click DailyRewardmanage GetReward");
        Assert.Equal(money + 100, MoneyManage.totalMoney);

        // Each pair is days since the last play and the expected day. Yesterday gives day 2,
        // paying 200. Two days ago starts over at day 1. The same day shows no panel and keeps the
        // stored day at 1.
        foreach (var (daysAgo, day) in new[] { (1, 2), (2, 1), (0, 0) })
        {
            // With zero days nothing is rewritten, so the play date saved by the previous run
            // stays as today.
            if (daysAgo > 0) PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now.AddDays(-daysAgo)));
            Restart();
            Play();
            daily = DailyRewardmanage._instance;
            Assert.Equal(day > 0, daily.dailyRewardObj.activeSelf);
            Assert.Equal(day > 0 ? day : 1, PlayerPrefs.GetInt("RewardDay"));
            if (day != 2) continue;
            money = MoneyManage.totalMoney;
            Do("click DailyRewardmanage GetReward");
            Assert.Equal(money + 200, MoneyManage.totalMoney);
        }
    }

    // Clicks and checks the message; then fills the next field, until the messages run out.
    void Walk(string click, Func<string> shown, string[] fields, string[] texts, params string[] says)
    {
        // There is one more message than fields: the final click checks what is said once every
        // field is filled.
        for (int i = 0; i < says.Length; i++)
        {
            Do("click " + click);
            Assert.Equal(says[i], shown());
            // Filling only the field the last message named proves that each message names the
            // first empty field in order.
            if (i < fields.Length) Do("type " + fields[i] + " " + texts[i]);
        }
    }

    static string[] Fields(string at, params int[] i) => i.Select(n => at + "[" + n + "]").ToArray();

    [Fact]
    public void RegisterFormsNameTheFirstEmptyFieldThenABadEmail()
    {
        Do("wait 1");
        var r = RegisterData._instance;
        var g = GamePlayLogin._instance;
        // The email lacks an @ sign, so the last message is the invalid-email warning.
        string[] texts = { "Ann", "Lee", "annlee", "annlee.example", "pw" };
        string[] says = { "*insert first name", "*insert last name", "*insert username", "*insert email address", "*insert password address", "*Invalid email address" };
        Walk("RegisterData RegisterClick", () => r.registerWarnTxt.text, Fields("RegisterData.registerField", 0, 1, 2, 3, 4), texts, says);
        Walk("GamePlayLogin RegisterClick", () => g.registerWarnTxt.text, Fields("GamePlayLogin.registerField", 0, 1, 2, 3, 4), texts, says);
        Assert.False(PlayerLoginData.isLogin);

        Do("click RegisterData ClearRegisterData");
        // The Validation checks go in a different order: username, then password, then email,
        // which is why the fields are 2, 4, 3.
        Walk("Validation RegisterClick", () => Validation.instance.validation_txt.text, Fields("RegisterData.registerField", 2, 4, 3),
            new[] { "annlee", "pw", "annlee.example" },
            "Please enter username", "Please enter your password", "Please enter an email", "please enter valid email address");
    }

    [Fact]
    public void LoginAndForgotFormsNameTheFirstEmptyField()
    {
        Do("wait 1");
        var r = RegisterData._instance;
        string[] texts = { "annlee", "pw" };
        Walk("RegisterData LoginClick", () => r.loginWarnTxt.text, Fields("RegisterData.loginField", 0, 1), texts, "*insert username", "*insert your password");
        Walk("GamePlayLogin LoginClick", () => GamePlayLogin._instance.loginWarnTxt.text, Fields("GamePlayLogin.loginField", 0, 1), texts, "*insert username", "*insert your password");
        Walk("RegisterData ForgotPwdClick", () => r.forgotWarnTxt.text, Fields("RegisterData.forgotPwdField", 0), new[] { "annlee.example" },
            "*insert email address", "*Invalid email address");

        Func<string> v = () => Validation.instance.validation_txt.text;
        Do("click RegisterData ClearLoginData", "click RegisterData ClearForgotData");
        Walk("Validation SignInClick", v, Fields("RegisterData.loginField", 0, 1), texts, "Please enter username", "Please enter password");
        Walk("Validation ForgotSendClick", v, Fields("RegisterData.forgotPwdField", 0), new[] { "annlee.example" },
            "Please enter email", "please enter valid email address");
    }

    [Fact]
    public void SavedGameComesBackAfterQuitAndAfterARestart()
    {
        Play();
        Put(0, 15, 1);
        Step("Down");
        MoneyManage.totalMoney = 5000;
        Buy("Cargo", 1);
        // Two teleports are bought and one is used, so one should remain; the player's spot is
        // then saved from the pause menu before quitting.
        Do("click GuiManage BazarVisitClick", "click BazarManage TeleportClick", "click BazarManage BuyInventory", "click BazarManage BuyInventory",
            "click ItemInventory UseTelePortItem", "click GuiManage PauseClick", "click GuiManage SaveVisitClick", "wait 0.5");
        int money = MoneyManage.totalMoney;
        Do("click GuiManage QuitClick");
        // Quitting clears the live balance, so the later checks prove the values came back from
        // the saved data.
        Assert.Equal(0, MoneyManage.totalMoney);

        // The first pass reloads within the same session; the second restarts first, so the save
        // must survive both.
        for (int run = 0; run < 2; run++)
        {
            if (run == 1) Restart();
            Play();
            Assert.Equal(money, MoneyManage.totalMoney);
            Assert.Equal(1, UpgradeItemIndex.cargoUp_index);
            // Cargo level 1 gives a capacity of 15.
            Assert.Equal(15, Pd.cargoCapacity);
            Assert.Equal(1, InventoryManage.ttlTeleport);
            // Coal is content 1 and is stored at MineItem[0], so an item's slot is its content
            // minus one.
            Assert.Equal(1, Pd.MineItem[0]);
            Assert.Equal(1, Pd.totalItemStore);
            Assert.Equal(1, Mission(T.Coalcollect).collect);
            Assert.True(Mission(T.FUpgradeCargo).isComplete);
            Assert.Equal(2, Tile(0, 15).colorIndex);
            Assert.Equal(0, Tile(0, 15).mineValue);
            // The teleport target is the column-15, row-0 spot where the item was used.
            Assert.Equal(new Vector3(15, 0, 0), playerTravelPosition.playerTravelPoinSet);
            Assert.Equal(1, playerTravelPosition.isUseTeleportItem);
            Assert.Equal(new Vector3(15, 0, 0), scene.Find("teleporterPoint").transform.position);
        }
    }

    /// <summary>
    /// Ten hex digits of a fresh GUID give each run an unused username, so server registrations
    /// don't collide.
    /// </summary>
    static string NewUser() => "u" + Guid.NewGuid().ToString("N").Substring(0, 10);

    void Register(string form, string user, string email)
    {
        var f = Fields(form + ".registerField", 0, 1, 2, 3, 4);
        string[] texts = { "Ann", "Lee", user, email, "secret" };
        // Types all five fields and then clicks the form's own register button, leaving a short
        // wait for the server's reply.
        Do(f.Select((x, i) => "type " + x + " " + texts[i]).Concat(new[] { "click " + form + " RegisterClick", "wait 0.1" }).ToArray());
    }

    [Fact]
    public void ServerRefusalsShowTheServersMessageAndStayLoggedOut()
    {
        Do("wait 1");
        string user = NewUser();
        // A first registration logs in; logging out lets both forms be checked while logged out.
        Register("RegisterData", user, user + "@example.com");
        Assert.True(PlayerLoginData.isLogin);
        Do("click RegisterData LogOut");

        // Same username with a new email, so the refusal must come from the taken name and be
        // shown on each form.
        Register("RegisterData", user, NewUser() + "@example.com");
        Assert.Equal("Username already taken", RegisterData._instance.registerWarnTxt.text);
        Register("GamePlayLogin", user, NewUser() + "@example.com");
        Assert.Equal("Username already taken", GamePlayLogin._instance.registerWarnTxt.text);
        Assert.False(PlayerLoginData.isLogin);

        foreach (var form in new[] { "RegisterData", "GamePlayLogin" })
            Do("type " + form + ".loginField[0] " + user, "type " + form + ".loginField[1] wrong", "click " + form + " LoginClick", "wait 0.1");
        Assert.Equal("Wrong password", RegisterData._instance.loginWarnTxt.text);
        Assert.Equal("Wrong password", GamePlayLogin._instance.loginWarnTxt.text);
        Assert.False(PlayerLoginData.isLogin);
    }

    // A server on a free port that answers one request with a page that isn't JSON.
    static string PageServer()
    {
        // The free port comes from the stub server, so nothing else answers on it.
        string url = "http://127.0.0.1:" + Stubs.GameServer.FreePort() + "/";
        var listener = new System.Net.HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        // Background thread, so a request that never arrives doesn't keep the process alive; it
        // serves one request and closes the listener.
        new System.Threading.Thread(() =>
        {
            var ctx = listener.GetContext();
            byte[] page = System.Text.Encoding.UTF8.GetBytes("<html>down for maintenance</html>");
            ctx.Response.OutputStream.Write(page, 0, page.Length);
            ctx.Response.Close();
            listener.Close();
        }) { IsBackground = true }.Start();
        return url;
    }

    [Fact]
    public void AFailedOrUnreadableServerAnswerHidesTheWaitAndFreesTheQueue()
    {
        Do("wait 1");
        string user = NewUser();
        Register("RegisterData", user, user + "@example.com");
        var web = WebServiceManagement._instance;
        string server = web.serverAddress;
        try
        {
            // Lets the store purchase succeed so a request is actually sent; reset in finally so
            // other facts see unpaid purchases.
            Prime31.IAP.payForTests = true;
            // Nothing listens on a fresh free port, so this request fails to connect, and the wait
            // animation must still be hidden.
            web.serverAddress = "http://127.0.0.1:" + Stubs.GameServer.FreePort() + "/";
            Do("click InAppPurchseManage BuyPack1", "wait 0.1");
            Assert.False(web.gamePlayLoadingAnimation.activeSelf);
            // The second request gets an HTML page, not JSON, so the answer can't be parsed.
            web.serverAddress = PageServer();
            Do("click InAppPurchseManage BuyPack1", "wait 0.1");
            web.serverAddress = server;
            Do("click InAppPurchseManage BuyPack1", "wait 0.1");
        }
        finally { Prime31.IAP.payForTests = false; }
        // Only the last request, sent to the real server, adds coins; 25000 shows that the two
        // failures neither counted nor blocked it.
        Assert.Equal(25000, PlayerLoginData.totalCoins);
    }

    [Fact]
    public void AnUnpaidPackAddsNoCoinsAndSendsNothing()
    {
        Do("wait 1");
        string user = NewUser();
        Register("RegisterData", user, user + "@example.com");
        Assert.True(PlayerLoginData.isLogin);
        int money = MoneyManage.totalMoney;
        Do("click InAppPurchseManage BuyPack1", "wait 0.1");
        Assert.Equal(money, MoneyManage.totalMoney);
        // Without payForTests the purchase fails and logs it, and the balance stays the same.
        Assert.True(Logged("failed"));
        try
        {
            Prime31.IAP.payForTests = true;
            // The wait is outside the try, so payForTests is already reset when the server reply
            // is handled.
            Do("click InAppPurchseManage BuyPack1");
        }
        finally { Prime31.IAP.payForTests = false; }
        Do("wait 0.1");
        Assert.Equal(money + 25000, MoneyManage.totalMoney);
        Assert.Equal(25000, PlayerLoginData.totalCoins);
    }

    [Fact]
    public void AFillUpIsChargedOnceAtTheStationBayAndAfterARecovery()
    {
        Play();
        MoneyManage.totalMoney = 1000;
        Pd.fuelCapacity = 200;
        Pd.totalHealth = 90;
        Do("click GuiManage UpgradeClick", "click GuiManage RefuelClick", "click GuiManage RepairClick");
        // The station bay charges 40 for fuel (200 to 240) and 30 for health (90 to 100);
        // repeating both when full charges nothing.
        Assert.Equal(1000 - 40 - 30, MoneyManage.totalMoney);
        Do("click GuiManage RefuelClick", "click GuiManage RepairClick");
        Assert.Equal(1000 - 40 - 30, MoneyManage.totalMoney);

        Put(0, 15, 0);
        Pd.fuelCapacity = 4;
        Step("Down", "2.2");
        // The emptying step triggers a 240 recovery charge. Health is already full, so no repair
        // is added, and the bay then has nothing left to bill.
        Assert.Equal(1000 - 70 - 240, MoneyManage.totalMoney);
        Do("click GuiManage RefuelClick", "click GuiManage RepairClick");
        Assert.Equal(1000 - 70 - 240, MoneyManage.totalMoney);
    }

    [Fact]
    public void InTheMazeTheTileAboveIsCheckedFromTheMazesOwnRow()
    {
        Play();
        // Tile content 25 is dug on the first step, and the special power is then started from
        // there.
        Put(0, 15, 25);
        Step("Down");
        Do("click PowerStart SpecialPowerClick", "wait 0.1");
        Vector3 start = Pm.transform.position;
        // An Up press after the special power starts must leave the player exactly where it stood.
        Step("Up");
        Assert.Equal(start, Pm.transform.position);
    }

    [Fact]
    public void RevealsKeepTheTilesContentAndBlastsClearIt()
    {
        Play();
        Put(0, 15, 0);
        Put(1, 15, 25);
        Step("Down");
        Step("Down");
        // One of each blast item; the big one is used inside the special power's grid, whose row 1
        // is checked at tiles 8 and 9.
        InventoryManage.ttlPulse = InventoryManage.ttlSeminuke = InventoryManage.ttlBigNuke = 1;
        Do("click PowerStart SpecialPowerClick", "wait 0.1", "click ItemInventory UseBigNukeItem", "wait 0.3");
        var maze = MazeGridSpawner._instance.gridRowsContainer[0].gridRows[1].tiles;
        // Tile 8 is cleared to colour 2 while its neighbour 9 stays at 1.
        Assert.Equal((2, 1), (maze[8].colorIndex, maze[9].colorIndex));
        // Waits before continuing on the main grid.
        Do("wait 31");

        Put(2, 15, 0);
        Put(3, 15, 3, 0);
        Step("Down");
        Do("click ItemInventory UsePulseItem", "wait 0.3");
        // The pulse reveals the tile (colour 0 to 1) and keeps its content 3, which the next step
        // collects into MineItem[2].
        Assert.Equal((1, 3), (Tile(3, 15).colorIndex, Tile(3, 15).mineValue));
        Step("Down");
        Assert.Equal(1, Pd.MineItem[2]);
        Put(3, 19, 1, 0);
        Put(3, 20, 1, 0);
        Do("click ItemInventory UseSemiNukeItem", "wait 0.3");
        // From column 15 the semi-nuke clears the tile four columns away (colour 2, value 0) and
        // leaves the one five away unchanged.
        Assert.Equal((2, 0), (Tile(3, 19).colorIndex, Tile(3, 19).mineValue));
        Assert.Equal((1, 1), (Tile(3, 20).colorIndex, Tile(3, 20).mineValue));
    }

    [Fact]
    public void TheServersCoinsAreRestoredOnceOnAnotherDevice()
    {
        Play();
        string user = NewUser();
        Register("GamePlayLogin", user, user + "@example.com");
        // A restart with a different device name logs in the same user, and the money saved
        // locally must come from the server.
        Restart("other");
        Do("wait 1", "type RegisterData.loginField[0] " + user, "type RegisterData.loginField[1] secret", "click RegisterData LoginClick", "wait 0.1");
        Assert.Equal(200, PlayerPrefs.GetInt("SaveMoney"));
        // Another restart logs in again automatically; 200 again shows the server's coins were
        // added only once.
        Restart("other");
        Do("wait 1.5");
        Assert.True(PlayerLoginData.isLogin);
        Assert.Equal(200, PlayerPrefs.GetInt("SaveMoney"));
    }

    [Fact]
    public void AQuitDuringAMissionPopupLeavesTheNextPopupToShow()
    {
        Play();
        Put(0, 15, 1);
        Put(1, 15, 1);
        Step("Down");
        // The second coal finishes the coal mission, and the longer wait lets its popup slide
        // fully in, to y 0.
        Step("Down", "2");
        var popup = MissionManage.instance.missionPopup.transform;
        Assert.Equal(("Coalcollect", 0f), (GuiManage.instance.missionTitle.text, popup.localPosition.y));
        // Quitting while that popup is open must not block the next mission's popup after a
        // reload.
        Do("click GuiManage PauseClick", "click GuiManage SaveVisitClick", "wait 0.3", "click GuiManage QuitClick");
        Play();
        // The exact pulse price buys one item, which completes the bazaar-items mission.
        MoneyManage.totalMoney = InventoryManage.pulsePrice;
        Do("click GuiManage BazarVisitClick", "click BazarManage BuyInventory", "wait 1.5");
        Assert.Equal(("BazarItemsBuy", 0f), (GuiManage.instance.missionTitle.text, popup.localPosition.y));
    }

    [Fact]
    public void SoundAndMusicReadAsOnUntilSetAndApplyAtTheNextStart()
    {
        Play();
        Do("click GuiManage PauseClick");
        var g = GuiManage.instance;
        // Both toggles read as on before anything is saved, with their on backgrounds shown.
        Assert.True(g.soundTgl.isOn && g.musicTgl.isOn);
        Assert.True(g.sound_bg[1].activeSelf && g.music_bg[1].activeSelf);
        Do("toggle GuiManage.soundTgl");
        Restart();
        Do("wait 0.1");
        // After the sound toggle and a restart, background music is muted while the player's sound
        // source is not.
        Assert.True(AudioManager.instance.background.mute);
        Assert.False(AudioManager.instance.playerSource.mute);
    }

    [Fact]
    public void ValidationClearsItsMessageAndHandsGoodFormsOn()
    {
        Func<string> shown = () => Validation.instance.validation_txt.text;
        string user = NewUser(), email = user + "@example.com";
        Do("wait 1", "click Validation RegisterClick");
        Assert.Equal("Please enter username", shown());
        string[] texts = { "Ann", "Lee", user, email, "secret" };
        Do(Fields("RegisterData.registerField", 0, 1, 2, 3, 4).Select((f, i) => "type " + f + " " + texts[i]).ToArray());
        Do("click Validation RegisterClick", "wait 0.1");
        // A good form clears the validation message and is passed on, so the register call logs
        // the player in.
        Assert.Equal("", shown());
        Assert.True(PlayerLoginData.isLogin);

        Do("click RegisterData LogOut", "click Validation SignInClick");
        Assert.Equal("Please enter username", shown());
        Do("type RegisterData.loginField[0] " + user, "type RegisterData.loginField[1] secret", "click Validation SignInClick", "wait 0.1");
        Assert.Equal("", shown());
        Assert.True(PlayerLoginData.isLogin);

        Do("click Validation ForgotSendClick");
        Assert.Equal("Please enter email", shown());
        Do("type RegisterData.forgotPwdField[0] " + email, "click Validation ForgotSendClick", "wait 0.1");
        Assert.Equal("", shown());
        // A filled forgot-password form also goes through, and the reply text names the email.
        Assert.Equal("Password reset mail sent to " + email, RegisterData._instance.forgotWarnTxt.text);
    }
}
