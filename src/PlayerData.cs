/*
 * Holds the miner's fuel, health, cargo and depth state, applies bought upgrades, and reports
 * collections and depth to the mission system. Maximum values come from upgrade tables indexed by
 * upgrade levels, either all at once in SetAndLoadAllCapacity or one at a time when a buy event
 * fires. Depth updates from MeterShow drive an overheat coroutine that drains health while the
 * player is below the cooler limit. Mining radioactive minerals starts a repeating radiation
 * drain. Either drain ends the game once health drops below zero, and GameOverCalculate then
 * empties cargo, resets depth and saves.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class PlayerData : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awoken instance; other scripts reach the player state
    /// through it.
    /// </summary>
    public static PlayerData instance;
    /// <summary>
    /// Mined counts per slot; the slot order differs from the mineral index used in CargoStore
    /// (coal 1 goes to slot 0, metal 3 to slot 2, plutonium 9 to slot 10).
    /// </summary>
    public int[] MineItem;
    /// <summary>
    /// Current fuel; barrel refills clamp it to the fuel upgrade maximum, and FuelMeterShow keeps
    /// it at zero or above.
    /// </summary>
    public float fuelCapacity;
    [HideInInspector]
    public float StoreFuelCapacity;
    public int cargoCapacity = 10;
    /// <summary>
    /// Items carried; CargoStore increments it even past cargoCapacity, and CountTotalItem
    /// recomputes it from MineItem.
    /// </summary>
    public int totalItemStore;

    public float totalHealth;
    [HideInInspector]
    public float healthCapacity;

    public int overHitingMeter; //at how many meters overheat effect will be start
    /// <summary>
    /// Depth in meters, five per grid row (see MeterShow).
    /// </summary>
    int deepMeter;
    public static int deepMeterTotal;
    /// <summary>
    /// 1 while the overheat drain coroutine runs, 0 otherwise; CargoStore also reads it to count
    /// mining done while overheating.
    /// </summary>
    int isOverHeat = 0;

    /// <summary>
    /// 0 none, 1 epitaxite, 2 uranium, 3 plutonium; selects the health lost per radiation tick, and
    /// the latest radioactive mineral overwrites it.
    /// </summary>
    int radiationLevel = 0;
    /// <summary>
    /// Latch so the low-fuel warning fires once per dip below the threshold.
    /// </summary>
    int isFuelMessageShow = 0;
    /// <summary>
    /// Keeps a second repeating radiation drain from being scheduled while one runs.
    /// </summary>
    bool isActiveRadiation = false;


    //***********Transfor** Data **********///
    [HideInInspector]
    public List<int> mineDataIndex = new List<int>();
    [HideInInspector]
    public List<int> gemDataIndex = new List<int>();
    public List<int> specialPowerDataIndex = new List<int>();// for active used special power index

    /// <summary>
    /// Registers the singleton and subscribes to shop purchases so that a buy changes the matching
    /// capacity at once.
    /// </summary>
    void Awake()
    {
        instance = this;
        ActionEvents.OnBuyClick += OnbuyAction;
    }

    /// <summary>
    /// shopValue selects the upgrade line (1 fuel, 2 cargo, 3 drill, 4 speed, 5 hull, 6 cooler) and
    /// buyValue is the level looked up in that line's itemValue table; other shop values do
    /// nothing. Fuel and hull purchases raise only the maximums, not the current fuel or health.
    /// </summary>
    void OnbuyAction(int shopValue, int buyValue)
    {
        switch (shopValue)
        {
            case 1:
                StoreFuelCapacity = FuelUpgrade.itemValue[buyValue];
                break;
            case 2:
                cargoCapacity = (int)CargoUpgrade.itemValue[buyValue];
                break;
            case 3:
				PlayerMovement.instance.drillIndex = (int)DrillUpgrade.itemValue[buyValue];
                break;
            case 4:
                PlayerMovement.instance.LoadPlayerSpeed(buyValue);
                break;
            case 5:
                healthCapacity = HealthHullUpgrade.itemValue[buyValue];
                break;
            case 6:
                overHitingMeter = (int)CoolerUpgrade.itemValue[buyValue];
                break;
        }
    }


    /// <summary>
    /// Same mapping as OnbuyAction but driven by the upgrade levels in UpgradeItemIndex; the cargo
    /// meter is shown with the capacity here, and NewGameData then overwrites that display with the
    /// carried count.
    /// </summary>
    public void SetAndLoadAllCapacity()
    {
        StoreFuelCapacity = FuelUpgrade.itemValue[UpgradeItemIndex.fuelUp_index];
        cargoCapacity = (int)CargoUpgrade.itemValue[UpgradeItemIndex.cargoUp_index];
        PlayerMovement.instance.drillIndex= (int)DrillUpgrade.itemValue[UpgradeItemIndex.drillUp_index];
        PlayerMovement.instance.LoadPlayerSpeed(UpgradeItemIndex.speedUp_index);
        healthCapacity = HealthHullUpgrade.itemValue[UpgradeItemIndex.healthHullUp_index];
        overHitingMeter = (int)CoolerUpgrade.itemValue[UpgradeItemIndex.coolerUp_index];
        GuiManage.instance.CargoMeterShow(cargoCapacity);

    }

    /// <summary>
    /// Converts a grid row to depth: row 0 is 5 m, row 9 is 50 m, and row -1 (used by
    /// GameOverCalculate) gives 0 m. The depth is reported to mission code 13.
    /// </summary>
    public void MeterShow(int RowIndex)
    {
        deepMeter = (RowIndex + 1) * 5;
        GuiManage.instance.DeepMeterShow(deepMeter);
        deepMeterTotal = deepMeter;
        MissionManage.instance.UpdateMission(13, deepMeter);


        // During super charge the overheat state is left as it is, so a drain already running
        // keeps going and no new one starts.
        if (SpecialPower.isSuperChargeSpecial)
            return;
        OverHeating();

    }
   

    /// <summary>
    /// The first switch reports one collected unit to the mission code for the mineral index (codes
    /// 1 to 12) before any capacity check, so missions still count items picked up with a full
    /// hold.
    /// </summary>
    public void CargoStore(int itmIndex)
    {
        switch (itmIndex)
        {
            case 3://Metal
                MissionManage.instance.UpdateMission(1, 1);
                break;
            case 1://coal
                MissionManage.instance.UpdateMission(2, 1);
                break;
            case 2://Manganese
                MissionManage.instance.UpdateMission(3, 1);
                break;
            case 4://silver
                MissionManage.instance.UpdateMission(4, 1);
                break;
            case 5://osomium
                MissionManage.instance.UpdateMission(5, 1);
                break;
            case 6://gold
                MissionManage.instance.UpdateMission(6, 1);
                break;
            case 7://Saphire
                MissionManage.instance.UpdateMission(7, 1);
                break;
            case 8://Uranium
                MissionManage.instance.UpdateMission(8, 1);
                break;
            case 9://Plutonium
                MissionManage.instance.UpdateMission(9, 1);
                break;
            case 10://Ruby
                MissionManage.instance.UpdateMission(10, 1);
                break;
            case 11://Epictizite
                MissionManage.instance.UpdateMission(11, 1);
                break;
            case 12://Diamond
                MissionManage.instance.UpdateMission(12, 1);
                break;
        }

        // Capacity 10: the 10th item triggers the full warning, and the 11th still raises the
        // count to 11 but returns here before the meter, the slots or radiation change.
        totalItemStore++;
        if (totalItemStore > cargoCapacity)
            return;
        // Reaching capacity exactly always plays the full animation; the popup text appears only
        // the first time ever, tracked in PlayerPrefs.
        if (totalItemStore == cargoCapacity)
        {
            GuiManage.instance.CargoFullMessageAnim();
            if (PlayerPrefs.GetInt("CargoFullmessage") == 0)
            {
				GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty,GameMessagesManage.cargoFullMessage);
                PlayerPrefs.SetInt("CargoFullmessage", 1);
            }

        }
        // Mining while overheating counts toward mission code 31.
        if (isOverHeat == 1)
        {
            MissionManage.instance.UpdateMission(31, 1);
        }

        GuiManage.instance.CargoMeterShow(totalItemStore);

        // Maps the mineral index to its MineItem slot and name. Uranium, epitaxite and plutonium
        // also set radiationLevel and start the drain, first after 1 s and then every 0.75 s, only
        // if none is running; a later radioactive pick changes the level without restarting the
        // timer.
        switch (itmIndex)
        {
            case 1:     //coal iidex =1 in stone manager
                MineItem[0]++;
                GuiManage.instance.MineralAnim("Coal");
                break;
            case 2:// marganeze
                MineItem[1]++;
                GuiManage.instance.MineralAnim("Manganese");
                break;
            case 3:// metal
                MineItem[2]++;
                GuiManage.instance.MineralAnim("Metal");
                break;
            case 4:// silver
                MineItem[3]++;
                GuiManage.instance.MineralAnim("Silver");
               break;
            case 6:// golds
                MineItem[4]++;
                GuiManage.instance.MineralAnim("Gold");
                break;
            case 7:// Sapphire
                MineItem[5]++;
                GuiManage.instance.MineralAnim("Sapphire");
                break;
            case 8:// Uranium
                MineItem[6]++;
                GuiManage.instance.MineralAnim("Uranium");
                radiationLevel = 2;
                if (!isActiveRadiation)
                {
                    isActiveRadiation = true;
                    InvokeRepeating("DecreaHealthByRadiation", 1f, 0.75f);
                    GuiManage.instance.WarningImageAnim();
                }
                break;
            case 10:// ruby
                MineItem[7]++;
                GuiManage.instance.MineralAnim("Ruby");
                break;
            case 11:// epitacsite
                MineItem[8]++;
                GuiManage.instance.MineralAnim("Epitaxite");
                radiationLevel = 1;
                if (!isActiveRadiation)
                {
                    isActiveRadiation = true;
                    InvokeRepeating("DecreaHealthByRadiation", 1f, 0.75f);
                    GuiManage.instance.WarningImageAnim();
                }
                break;
            case 12:// Diamond
                MineItem[9]++;
                GuiManage.instance.MineralAnim("Diamond");
                break;
            case 9:// Plutonium
                MineItem[10]++;
                GuiManage.instance.MineralAnim("Plutonium");
                radiationLevel = 3;
                if (!isActiveRadiation)
                {
                    isActiveRadiation = true;
                    InvokeRepeating("DecreaHealthByRadiation", 1f, 0.75f);
                    GuiManage.instance.WarningImageAnim();
                }
                break;
        }

    }

    /// <summary>
    /// Counts toward mission 22 for any index. A small barrel then adds 25% and a big one 50% of
    /// the fuel upgrade's tank, clamped to that tank: with a tank of 100 and 90 fuel, a big barrel
    /// gives min(140, 100) = 100.
    /// </summary>
    public void AddFuelBarrel(int itmIndex)
    {
        MissionManage.instance.UpdateMission(22, 1);
        if (itmIndex == (int)Minerals.mineralType.Fuel)
        {
            fuelCapacity = Mathf.Clamp(fuelCapacity + (FuelUpgrade.itemValue[UpgradeItemIndex.fuelUp_index] * 0.25f), 0, FuelUpgrade.itemValue[UpgradeItemIndex.fuelUp_index]);
			if (PlayerPrefs.GetInt("SmallFuelBarrel") == 0)
			{
				GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty,GameMessagesManage.smallFuelBarellMessage);
				PlayerPrefs.SetInt("SmallFuelBarrel", 1);
			}
        }
        else if (itmIndex == (int)Minerals.mineralType.BigFuel)
        {
            fuelCapacity = Mathf.Clamp(fuelCapacity + (FuelUpgrade.itemValue[UpgradeItemIndex.fuelUp_index] * 0.5f), 0, FuelUpgrade.itemValue[UpgradeItemIndex.fuelUp_index]);
            if (PlayerPrefs.GetInt("BigFuelBarrel") == 0)
            {
				GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty,GameMessagesManage.bigFuelbarelMessage);
                PlayerPrefs.SetInt("BigFuelBarrel", 1);
            }
        }
        // Passing 0 only refreshes the meter and reruns the low-fuel check.
        FuelMeterShow(0);

    }

    /// <summary>
    /// Adds half a full tank, with the same clamp as a big barrel.
    /// </summary>
    public void AddFuelAfterWatch()
    {
        fuelCapacity = Mathf.Clamp(fuelCapacity + (FuelUpgrade.itemValue[UpgradeItemIndex.fuelUp_index] * 0.5f), 0, FuelUpgrade.itemValue[UpgradeItemIndex.fuelUp_index]);
        FuelMeterShow(0);
    }

    /// <summary>
    /// Takes the given array itself as MineItem rather than a copy, so later changes show through
    /// both references.
    /// </summary>
    public void LoadMineStoreData(int[] arry)
    {
        MineItem = arry;
        CountTotalItem();
    }
    /// <summary>
    /// Sums every slot, e.g. {2, 0, 3} gives 5, and shows the result on the cargo meter.
    /// </summary>
    void CountTotalItem()
    {
        totalItemStore = 0;
        for (int i = 0; i < MineItem.Length; i++)
        {
            totalItemStore += MineItem[i];
        }
        GuiManage.instance.CargoMeterShow(totalItemStore);
    }
    /// <summary>
    /// Emptying cargo also ends the radiation drain and the cargo-full warning.
    /// </summary>
    public void ResetStoreItems()
    {
        for (int i = 0; i < MineItem.Length; i++)
        {
            MineItem[i] = 0;
        }
        totalItemStore = 0;
        StopRadiationEffect();
        GuiManage.instance.StopCargoMessage();
        GuiManage.instance.CargoMeterShow(0);
    }

    /// <summary>
    /// Order matters: capacities must be loaded before FuelCapacitySet and HealthCapacitySet copy
    /// the maximums into current fuel and health; the existing MineItem is then used to recount
    /// cargo.
    /// </summary>
    public void NewGameData()
    {
        SetAndLoadAllCapacity();
        FuelCapacitySet();
        HealthCapacitySet();
        LoadMineStoreData(MineItem);
    }

    public void FuelCapacitySet()
    {
        fuelCapacity = StoreFuelCapacity;
        FuelMeterShow(0);
    }
    public void HealthCapacitySet()
    {
        totalHealth = healthCapacity;
        GuiManage.instance.HealthMeterShow(totalHealth);
    }
    /// <summary>
    /// Subtracts the amount, floors the result at 0, shows the truncated value and rechecks the
    /// low-fuel warning.
    /// </summary>
    public void FuelMeterShow(int decreaseValue)
    {
        fuelCapacity -= decreaseValue;

        if (fuelCapacity < 0)
        {
            fuelCapacity = 0;
        }
        GuiManage.instance.FuelMeterSet((int)fuelCapacity);
        CheckFuelMessage();
    }
    /// <summary>
    /// The threshold is 20% of the tank, rounded: a tank of 150 gives 30. The first low-fuel dip
    /// ever shows a text popup and records it in PlayerPrefs; later dips schedule the ad offer
    /// after 0.5 s instead. Once fuel rises above the threshold, the latch resets and the warning
    /// stops.
    /// </summary>
    void CheckFuelMessage()
    {
        int lowFuelMessageAmount = Mathf.RoundToInt(StoreFuelCapacity * 0.2f);

        if (fuelCapacity <= lowFuelMessageAmount && isFuelMessageShow == 0)
        {

            if (PlayerPrefs.GetInt("LowFuelmessage") == 0)
            {
                if (fuelCapacity <= lowFuelMessageAmount)
                {
					GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty,GameMessagesManage.lowFuelMessage);
                    PlayerPrefs.SetInt("LowFuelmessage", 1);
                    GamePlayManage.isLowFuelMessageShow = true;
                }
            }
            else
            {
                Invoke("WatchPopUpShow", 0.5f);
            }
            isFuelMessageShow = 1;
            GuiManage.instance.LowFuelMessageAnim();
        }
        else if (isFuelMessageShow == 1 && fuelCapacity > lowFuelMessageAmount)
        {
            isFuelMessageShow = 0;
            GuiManage.instance.StopLowFuelMessage();
        }

    }
    /// <summary>
    /// Shows the watch-ad popup only while the RemoveAds preference is 0.
    /// </summary>
    public void WatchPopUpShow()
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
			GeneralMessagePopUp._instance.WatchAdShowPopUp();
        }
    }
    /// <summary>
    /// Called on the InvokeRepeating schedule; at level 0 it drains nothing. Health below zero, not
    /// at zero, stops the drain and ends the game.
    /// </summary>
    void DecreaHealthByRadiation()
    {

        //rediation check
        switch (radiationLevel)
        {
            case 1:
                totalHealth -= 0.5f;//epitaxite
                GuiManage.instance.HealthMeterShow(totalHealth);
                break;
            case 2:
                totalHealth -= 0.9f;//uranium
                GuiManage.instance.HealthMeterShow(totalHealth);
                break;
            case 3:
                totalHealth -= 1.25f;//plutonium
                GuiManage.instance.HealthMeterShow(totalHealth);
                break;
        }
        if (totalHealth < 0)
        {
            StopRadiationEffect();
            PlayerMovement.instance.GameOver();//gameover
        }
    }
    /// <summary>
    /// Clearing the level and the flag lets the next radioactive pick schedule the drain again.
    /// </summary>
    void StopRadiationEffect()
    {
        radiationLevel = 0;
        isActiveRadiation = false;
        CancelInvoke("DecreaHealthByRadiation");
        GuiManage.instance.StopWarningImage();
    }

    /// <summary>
    /// Starts the drain once when depth passes the cooler limit and stops it once depth is back at
    /// or under the limit; the isOverHeat flag keeps repeated calls from starting a second
    /// coroutine. With a limit of 50, 55 m starts it and 50 m stops it.
    /// </summary>
    void OverHeating()
    {
        if (deepMeter > overHitingMeter && isOverHeat == 0)
        {
            GuiManage.instance.OverHeatingMessageAnim();
            StartCoroutine("OverHitingDecrease");
            isOverHeat = 1;
        }
        else if (deepMeter <= overHitingMeter && isOverHeat == 1)
        {
            GuiManage.instance.StopOverheatMessage();
            isOverHeat = 0;
            StopCoroutine("OverHitingDecrease");
        }
    }

    /// <summary>
    /// Each pass reads depth, waits 0.1 s, then removes 0.2 health per 5 m beyond the limit and
    /// starts a new pass of itself by name, so StopCoroutine with the same name ends the chain. At
    /// 70 m with a limit of 50, speed is 4, so 0.8 health goes every 0.1 s.
    /// </summary>
    IEnumerator OverHitingDecrease()
    {
        float speed = (deepMeter - overHitingMeter) / 5.0f;
        yield return new WaitForSeconds(0.1f);

        totalHealth -= (0.2f * speed);
        GuiManage.instance.HealthMeterShow(totalHealth);
        if (totalHealth < 0)
        {
            PlayerMovement.instance.GameOver();//gameover
            StopCoroutine("OverHitingDecrease");
        }
        else
        {
            StartCoroutine("OverHitingDecrease");
        }
    }
    /// <summary>
    /// Skipped entirely during super charge; health below zero ends the game and stops the overheat
    /// drain.
    /// </summary>
    public void DecreaseHealth(float value)
    {
        if (SpecialPower.isSuperChargeSpecial)
            return;
        totalHealth -= value;
        GuiManage.instance.HealthMeterShow(totalHealth);
        if (totalHealth < 0)
        {
            PlayerMovement.instance.GameOver();//gameover
            StopCoroutine("OverHitingDecrease");
        }

    }
    /// <summary>
    /// Clears the UI, empties cargo, and resets depth to 0 through row -1, which also stops
    /// overheating unless super charge is active; then it saves and repositions the player.
    /// </summary>
    public void GameOverCalculate()
    {
        GuiManage.instance.GameOverAndResetData();
        ResetStoreItems();
        MeterShow(-1);
        SaveAndLoadData.instance.SaveData();
        NewGridSpawner.instance.PlayerPositionSet();
    }
    /// <summary>
    /// Stops both health drains when play is left.
    /// </summary>
    public void GameBackFromQuit()
    {
        StopCoroutine("OverHitingDecrease");
        StopRadiationEffect();
    }
}
