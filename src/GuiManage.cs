/*
 * Drives the game's HUD and shop screens through one static instance: the upgrade shop, refuel and
 * repair pricing, the health, fuel, cargo, depth and heat meters, warning tweens, minimap and
 * inventory slides, pause, save and quit, sound settings and the money display. An upgrade tab
 * click sets shopIndex (category 1–6) and buyIndex (level), and IsPurchase then sets up the Buy
 * button. A purchase either raises the ActionEvents buy event, which Awake routes to OnbuyAction,
 * or goes to WebServiceManagement with a numeric code that PurchaseSuccess later applies.
 * refuelPrice and repairPrice are computed by CheckRefuelAndRepair and zeroed once paid. Tween ids
 * are kept in fields so that later calls can pause the looping animations they started.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GuiManage : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; other scripts reach this UI through it, so only one GuiManage should be
    /// awake in a scene.
    /// </summary>
    public static GuiManage instance;

    public GameObject mainPanelObj;
    public PanelManager upgradeItemAnim;
    public PanelManager playerPanel;
    public PanelManager upgradeItemPanel;
    public Button buyBtn;
    public Text btnTxt;
    public Text ttlMoneyTxt;
    public Text addlMoneyTxt;
    public Text mineralNameTxt;
    public Text itemdetailTxt;
    public Text priceTxt;

    /// <summary>
    /// buyIndex is the selected level and indexes each upgrade's price, detail and anim arrays.
    /// shopIndex picks the category: 1 fuel, 2 cargo, 3 drill, 4 speed, 5 hull, 6 cooler. BuyItems,
    /// BuyItemUpgrade and PurchaseSuccess read both, so a category click must come before any buy.
    /// </summary>
    private int buyIndex;
    private int shopIndex;

    /// <summary>
    /// Cost per missing unit of fuel; CheckRefuelAndRepair multiplies it by the gap between the
    /// fuel capacity and the current fuel.
    /// </summary>
    [Range(1.0f, 10.0f)]
    public float RefuelPrice;

    /// <summary>
    /// Cost per missing unit of health, applied the same way to the gap between the hull value and
    /// the current health.
    /// </summary>
    [Range(1.0f, 2000.0f)]
    public float RepairPrice;

    public Text refuelPrice_Txt;
    public Text repairPrice_Txt;

    public Image fuelBarMeter;
    public Image repairBarMeter;

    /// <summary>
    /// Last computed whole-number costs, as shown in the price texts; each is set to 0 once it has
    /// been paid.
    /// </summary>
    private int refuelPrice;
    private int repairPrice;

    public Image healthMeter;
    public Image warningImage;
    public Image lowHealthWarningImage;
    public Text MeterTxt;

    public GameObject fuelMeterObj;
    public GameObject cargoMeterObj;

    public Camera minimap_Cam;
    public float zoomValueAdd;

    /// <summary>
    /// Stays within 0–3 and starts at 2, so from the start ZoomIn can work twice and ZoomOut once.
    /// </summary>
    private int zoomIndex = 2;

    public Text fuelLowMessage;
    public Text cargoFullMessage;
    public Text healthLowMessage;
    public Text overHittingMessage;

    public GameObject teleporterPoint;

    public Text missionTitle;
    public Text missionReward;
    public Text missionDetail;

    public Button[] upgradeBtns;

    public ToggleGroup[] itemLevelTglGrp;
    public Toggle[] firstItemLevelTgl;

    public GameObject minimapObj;
    public GameObject inventoryItmObj;

    public GameObject pausePopUp;

    public GameObject[] heatMeterObj;

    public Toggle soundTgl;
    public GameObject[] sound_bg;

    public Toggle musicTgl;
    public GameObject[] music_bg;

    public GameObject keyboardObj;
    public CanvasGroup keyboardGroup;
    private Vector3 keyboardStartPos;

    /// <summary>
    /// Resting positions taken in Awake, so each popup animation restarts from the same place even
    /// while an earlier tween has moved the text.
    /// </summary>
    private Vector3 addmoneyPos;
    private Vector3 mineralnamePos;

    public GameObject savingLoadObj;

    public GameObject loginMessageObj;
    public GameObject loginAndRegisterObj;

    public GameObject coinRestoreSuccessPopup;

    /// <summary>
    /// Ids of the score popup tweens, kept so the next AddScoreAnim can pause them before it starts
    /// new ones.
    /// </summary>
    private int moveid;
    private int alphaId;

    private int mineralMoveid;
    private int mineralAlphaId;

    /// <summary>
    /// Sum of both prices, charged in one step after game over; web-service code 9 also deducts
    /// this value.
    /// </summary>
    private int totalFuelAndRepairMoney;

    private int currentHeatLayer;

    /// <summary>
    /// nextIndex is the selected upgrade tab (0–5) and preIndex the one before it; UpgradeClick
    /// sets nextIndex to -1 to mean no tab.
    /// </summary>
    private int nextIndex;
    private int preIndex;

    /// <summary>
    /// Ids of looping ping-pong tweens; the matching Stop methods pause them by these ids.
    /// </summary>
    private int lowfuelID;
    private int cargofullID;
    private int overheatID;

    /// <summary>
    /// Slide state for MinimapClick and InventoryClick; both start false, meaning hidden.
    /// </summary>
    private bool isMiniMapShow;
    private bool isInventoryShow;

    private int warningID;
    private int lowHealthWarnID;

    void Awake()
    {
        instance = this;

        // OnbuyAction runs each time ActionEvents raises OnBuyClick, which includes the calls made
        // from BuyItems and PurchaseSuccess.
        ActionEvents.OnBuyClick += OnbuyAction;

        keyboardStartPos = keyboardObj.transform.position;

        addmoneyPos = addlMoneyTxt.transform.localPosition;

        // Saved as a world position, because MineralAnim tweens this text's world Y and not its
        // local Y.
        mineralnamePos = mineralNameTxt.transform.position;
    }

    void Start()
    {
        // The saved sound and music settings are applied at start, not only from the pause popup.
        SoundCheck();
        // SoundCheck has to run first, because it loads the toggle states from PlayerPrefs that
        // these two handlers read and then write back.
        SoundToggleClick();
        MusicToggleClick();
    }

    void AddScoreAnim()
    {
        // Pausing the earlier tweens stops them from pulling against the new ones when money is
        // added several times in quick succession.
        LeanTween.pause(moveid);
        LeanTween.pause(alphaId);

        addlMoneyTxt.transform.localPosition = addmoneyPos;

        addlMoneyTxt.color = new Color(1, 1, 1, 1);

        // Moves up to local Y 300 and fades to alpha 0 together over 0.7 s, starting from the
        // reset position at full opacity.
        moveid = LeanTween.moveLocalY(addlMoneyTxt.gameObject, 300, 0.7f).setEase(LeanTweenType.easeInBack).setDelay(0.01f).id;

        alphaId = LeanTween.alphaText(addlMoneyTxt.GetComponent<RectTransform>(), 0, 0.7f).setEase(LeanTweenType.easeInBack).setDelay(0.01f).id;
    }

    public void MineralAnim(string orelName)
    {
        // The same restart pattern as AddScoreAnim, but the text is raised to world Y 200.
        LeanTween.pause(mineralMoveid);
        LeanTween.pause(mineralAlphaId);

        mineralNameTxt.text = orelName;

        mineralNameTxt.transform.position = mineralnamePos;

        mineralNameTxt.color = new Color(1, 1, 1, 1);

        mineralMoveid = LeanTween.moveY(mineralNameTxt.GetComponent<RectTransform>(), 200, 0.7f).setEase(LeanTweenType.easeInBack).id;

        mineralAlphaId = LeanTween.alphaText(mineralNameTxt.GetComponent<RectTransform>(), 0, 0.7f).setEase(LeanTweenType.easeInBack).id;
    }

    /// <summary>
    /// shopValue picks the category and buyValue becomes that category's new level. The price is
    /// read at the new level, the matching mission id (24–29) is updated with that level, and the
    /// tier check runs. Example: shopValue 2 and buyValue 3 set cargo to level 3 and charge
    /// CargoUpgrade.itemPrice[3]. Fuel and hull purchases also recompute the refuel and repair
    /// prices, because their capacities have changed. A shopValue outside 1–6 does nothing.
    /// </summary>
    void OnbuyAction(int shopValue, int buyValue)
    {
        switch (shopValue)
        {
            case 1:
                UpgradeItemIndex.fuelUp_index = buyValue;
                // The index is assigned before the lookup because the price is read through the
                // index that was just set.
                BuyMoney(FuelUpgrade.itemPrice[UpgradeItemIndex.fuelUp_index]);
                 MissionManage.instance.UpdateMission(24,UpgradeItemIndex.fuelUp_index);
                PlayerUpagrade();
                CheckRefuelAndRepair();
            break;

            case 2:
                UpgradeItemIndex.cargoUp_index = buyValue;
                BuyMoney(CargoUpgrade.itemPrice[UpgradeItemIndex.cargoUp_index]);
                 MissionManage.instance.UpdateMission(25,UpgradeItemIndex.cargoUp_index);
                PlayerUpagrade();
            break;

            case 3:
                UpgradeItemIndex.drillUp_index = buyValue;
                BuyMoney(DrillUpgrade.itemPrice[UpgradeItemIndex.drillUp_index]);
                 MissionManage.instance.UpdateMission(29,UpgradeItemIndex.drillUp_index);
                PlayerUpagrade();
            break;

            case 4:
                UpgradeItemIndex.speedUp_index = buyValue;
                BuyMoney(SpeedUpgrade.itemPrice[UpgradeItemIndex.speedUp_index]);
                 MissionManage.instance.UpdateMission(27,UpgradeItemIndex.speedUp_index);
                PlayerUpagrade();
            break;

            case 5:
                UpgradeItemIndex.healthHullUp_index = buyValue;
                BuyMoney(HealthHullUpgrade.itemPrice[UpgradeItemIndex.healthHullUp_index]);
                 MissionManage.instance.UpdateMission(28,UpgradeItemIndex.healthHullUp_index);
                PlayerUpagrade();
                CheckRefuelAndRepair();
            break;

            case 6:
                UpgradeItemIndex.coolerUp_index = buyValue;
                BuyMoney(CoolerUpgrade.itemPrice[UpgradeItemIndex.coolerUp_index]);
                 MissionManage.instance.UpdateMission(26,UpgradeItemIndex.coolerUp_index);
                PlayerUpagrade();
            break;
        }
    }

    /// <summary>
    /// Players the upagrade.
    /// </summary>
    public void PlayerUpagrade()
    {
        // The tier rises from 0 to 1 to 2 and is never lowered here. Tier 2 needs exactly fuel 4,
        // cargo 4, drill 2, speed 4, hull 3 and cooler 4. It is checked first, so a player at tier
        // 0 who meets it goes straight to tier 2, and the tier-1 block below is then skipped
        // because the index is no longer below 1.
        if (PlayerMovement.playerUpgradeIndex < 2)
        {
            if (UpgradeItemIndex.fuelUp_index == 4 && UpgradeItemIndex.cargoUp_index == 4 && UpgradeItemIndex.drillUp_index == 2 && UpgradeItemIndex.speedUp_index == 4 && UpgradeItemIndex.healthHullUp_index == 3 && UpgradeItemIndex.coolerUp_index == 4)
            {
                PlayerMovement.playerUpgradeIndex = 2;
                // Change player standard speed
                PlayerMovement.instance.PlayerSPChange(PlayerMovement.moveIndex);
            }	
        }

        if (PlayerMovement.playerUpgradeIndex < 1)
        {
            // Tier 1 needs at least fuel 2, cargo 2, drill 1, speed 2, hull 1 and cooler 2.
            if (UpgradeItemIndex.fuelUp_index >= 2 && UpgradeItemIndex.cargoUp_index >= 2 && UpgradeItemIndex.drillUp_index >= 1 && UpgradeItemIndex.speedUp_index >= 2 && UpgradeItemIndex.healthHullUp_index >= 1 && UpgradeItemIndex.coolerUp_index >= 2)
            {
                PlayerMovement.playerUpgradeIndex = 1;
                // Change player standard speed
                PlayerMovement.instance.PlayerSPChange(PlayerMovement.moveIndex);
            }
        }
    }

    /// <summary>
    /// Buttons the item click sound.
    /// </summary>
    public void ButtonClickSound()
    {
        AudioManager.instance.ClickEvent();
    }

    /// <summary>
    /// value is the level shown in the shop. Storing it together with the category lets BuyItems
    /// and the web-service path buy this exact level later.
    /// </summary>
    public void FuelClick(int value)
    {
        AudioManager.instance.ClickEvent();

        buyIndex = value;
        shopIndex = 1;

        IsPurchase(shopIndex);
    }

    public void CargoClick(int value)
    {
        AudioManager.instance.ClickEvent();

        buyIndex = value;
        shopIndex = 2;

        IsPurchase(shopIndex);
    }

    public void DrillClick(int value)
    {
        AudioManager.instance.ClickEvent();

        buyIndex = value;
        shopIndex = 3;

        IsPurchase(shopIndex);
    }

    public void SpeedClick(int value)
    {
        AudioManager.instance.ClickEvent();

        buyIndex = value;
        shopIndex = 4;

        IsPurchase(shopIndex);
    }

    public void HealthClick(int value)
    {
        AudioManager.instance.ClickEvent();

        buyIndex = value;
        shopIndex = 5;

        IsPurchase(shopIndex);
    }

    public void CoolerClick(int value)
    {
        AudioManager.instance.ClickEvent();

        buyIndex = value;
        shopIndex = 6;

        IsPurchase(shopIndex);
    }

    /// <summary>
    /// The Buy button is enabled only when the selected level is above the owned level and the
    /// money covers its price. Otherwise it is disabled and reads "Equipped" if the level is
    /// already owned, or "Buy" if it simply costs too much. Example: fuel owned at level 2, level 3
    /// selected, money 500, price 800 gives a disabled "Buy"; selecting level 1 gives "Equipped".
    /// The price, detail and level panel are shown in every case, and buyIndex must be a valid
    /// index into the arrays.
    /// </summary>
    private void IsPurchase(int index)
    {
        switch (index)
        {
            case 1:

                // Money is compared only when the level is not yet owned, because && stops at the
                // first false condition.
                if ((UpgradeItemIndex.fuelUp_index < buyIndex) && (MoneyManage.totalMoney >= FuelUpgrade.itemPrice[buyIndex]))
                {
                    buyBtn.interactable = true;
                    btnTxt.text = "Buy";
                }
                else
                {
                    buyBtn.interactable = false;
                    if (UpgradeItemIndex.fuelUp_index >= buyIndex)
                    {
                        btnTxt.text = "Equipped";
                    }
                    else
                    {
                        btnTxt.text = "Buy";
                    }
                }
                SetPriceAndDetail(FuelUpgrade.itemPrice[buyIndex], FuelUpgrade.itemDetail[buyIndex], FuelUpgrade.animIndex[buyIndex]);
            break;

            case 2:

                if ((UpgradeItemIndex.cargoUp_index < buyIndex) && (MoneyManage.totalMoney >= CargoUpgrade.itemPrice[buyIndex]))
                {
                    buyBtn.interactable = true;
                    btnTxt.text = "Buy";
                }
                else
                {
                    buyBtn.interactable = false;
                    if (UpgradeItemIndex.cargoUp_index >= buyIndex)
                    {
                        btnTxt.text = "Equipped";
                    }
                    else
                    {
                        btnTxt.text = "Buy";
                    }
                }
                SetPriceAndDetail(CargoUpgrade.itemPrice[buyIndex], CargoUpgrade.itemDetail[buyIndex], CargoUpgrade.animIndex[buyIndex]);
            break;

            case 3:

                if ((UpgradeItemIndex.drillUp_index < buyIndex) && (MoneyManage.totalMoney >= DrillUpgrade.itemPrice[buyIndex]))
                {
                    buyBtn.interactable = true;
                    btnTxt.text = "Buy";
                }
                else
                {
                    buyBtn.interactable = false;
                    if (UpgradeItemIndex.drillUp_index >= buyIndex)
                    {
                        btnTxt.text = "Equipped";
                    }
                    else
                    {
                        btnTxt.text = "Buy";
                    }
                }
                SetPriceAndDetail(DrillUpgrade.itemPrice[buyIndex], DrillUpgrade.itemDetail[buyIndex], DrillUpgrade.animIndex[buyIndex]);
            break;

            case 4:

                if ((UpgradeItemIndex.speedUp_index < buyIndex) && (MoneyManage.totalMoney >= SpeedUpgrade.itemPrice[buyIndex]))
                {
                    buyBtn.interactable = true;
                    btnTxt.text = "Buy";
                }
                else
                {
                    buyBtn.interactable = false;
                    if (UpgradeItemIndex.speedUp_index >= buyIndex)
                    {
                        btnTxt.text = "Equipped";
                    }
                    else
                    {
                        btnTxt.text = "Buy";
                    }
                }
                SetPriceAndDetail(SpeedUpgrade.itemPrice[buyIndex], SpeedUpgrade.itemDetail[buyIndex], SpeedUpgrade.animIndex[buyIndex]);
            break;

            case 5:

                if ((UpgradeItemIndex.healthHullUp_index < buyIndex) && (MoneyManage.totalMoney >= HealthHullUpgrade.itemPrice[buyIndex]))
                {
                    buyBtn.interactable = true;
                    btnTxt.text = "Buy";
                }
                else
                {
                    buyBtn.interactable = false;
                    if (UpgradeItemIndex.healthHullUp_index >= buyIndex)
                    {
                        btnTxt.text = "Equipped";
                    }
                    else
                    {
                        btnTxt.text = "Buy";
                    }
                }
                SetPriceAndDetail(HealthHullUpgrade.itemPrice[buyIndex], HealthHullUpgrade.itemDetail[buyIndex], HealthHullUpgrade.animIndex[buyIndex]);
            break;

            case 6:

                if ((UpgradeItemIndex.coolerUp_index < buyIndex) && (MoneyManage.totalMoney >= CoolerUpgrade.itemPrice[buyIndex]))
                {
                    buyBtn.interactable = true;
                    btnTxt.text = "Buy";
                }
                else
                {
                    buyBtn.interactable = false;
                    if (UpgradeItemIndex.coolerUp_index >= buyIndex)
                    {
                        btnTxt.text = "Equipped";
                    }
                    else
                    {
                        btnTxt.text = "Buy";
                    }
                }
                SetPriceAndDetail(CoolerUpgrade.itemPrice[buyIndex], CoolerUpgrade.itemDetail[buyIndex], CoolerUpgrade.animIndex[buyIndex]);
            break;
        }
    }

    /// <summary>
    /// Raises the buy event for the stored category and level, which OnbuyAction handles.
    /// IsPurchase runs after it so the button now shows "Equipped".
    /// </summary>
    public void BuyItems()
    {
        AudioManager.instance.ClickEvent();
        ActionEvents.OnBuyClickAction(shopIndex, buyIndex);

        IsPurchase(shopIndex);
    }

    /// <summary>
    /// Buy Coin By Webservice
    /// </summary>
    /// 

    public void BuyItemUpgrade(int index)
    {
        switch (index)
        {
            case 1:
                WebServiceManagement._instance.DeductCoin(FuelUpgrade.itemPrice[buyIndex],1);
            
                break;
                case 2:
                WebServiceManagement._instance.DeductCoin(CargoUpgrade.itemPrice[buyIndex], 2);
                
                break;
                case 3:
                WebServiceManagement._instance.DeductCoin(DrillUpgrade.itemPrice[buyIndex], 3);
        
                break;
                case 4:
                WebServiceManagement._instance.DeductCoin(SpeedUpgrade.itemPrice[buyIndex],4);
               
                break;
                case 5:
                WebServiceManagement._instance.DeductCoin(HealthHullUpgrade.itemPrice[buyIndex],5);
              
                break;
                case 6:
                WebServiceManagement._instance.DeductCoin(CoolerUpgrade.itemPrice[buyIndex], 6);
               
                break;
                case 7:
                WebServiceManagement._instance.DeductCoin(refuelPrice, 7);
                break;
                case 8:
                WebServiceManagement._instance.DeductCoin(repairPrice, 8);
                break;
                case 9:
                // In this class totalFuelAndRepairMoney is set only in
                // RefuelAndRepairAfterGameOver, so code 9 deducts the sum last computed there.
                WebServiceManagement._instance.DeductCoin(totalFuelAndRepairMoney, 9);
                break;     
        }
    }

   /// <summary>
   /// Applies a completed purchase by code. Codes 1–6 raise the buy event with the code as the
   /// category and the stored buyIndex, so OnbuyAction sets the level, calls BuyMoney and updates
   /// the mission. Codes 7–9 zero the prices and refill without a local charge. Codes 10–16 add one
   /// bazaar item to its inventory count, show the new count and add 1 to mission 23. SaveProcess
   /// runs after every code, including ones no case matches.
   /// </summary>
   public void PurchaseSuccess(int index)
    {
        switch (index)
        {
                case 1:
                ActionEvents.OnBuyClickAction(index, buyIndex);
        
                IsPurchase(shopIndex);
                break;
                case 2:
                ActionEvents.OnBuyClickAction(index, buyIndex);
              
                IsPurchase(shopIndex);
                break;
                case 3:
                ActionEvents.OnBuyClickAction(index, buyIndex);
               
                IsPurchase(shopIndex);
                break;
                case 4:
                ActionEvents.OnBuyClickAction(index, buyIndex);
                
                IsPurchase(shopIndex);
                break;
                case 5:
                ActionEvents.OnBuyClickAction(index, buyIndex);
               
                IsPurchase(shopIndex);
                break;
                case 6:
                ActionEvents.OnBuyClickAction(index, buyIndex);
              
                IsPurchase(shopIndex);
                break;
                case 7:
                // Fuel is refilled and the price cleared, with no BuyMoney call on this path.
                refuelPrice_Txt.text = "$ " + 0;
                refuelPrice = 0;
                FuelFillFull();
                break;
                case 8:
                repairPrice_Txt.text = "$ " + 0;
                repairPrice = 0;
                HealthFillFull();
                break;
                case 9:
                FuelFillFull();
                HealthFillFull();
                refuelPrice_Txt.text = "$ " + 0;
                repairPrice_Txt.text = "$ " + 0;
                refuelPrice = repairPrice = 0;
                break;
                case 10:
                // Each bazaar code from 10 to 16 raises its own counter by one, and the new count
                // is what BazarManage shows.
                InventoryManage.ttlPulse++;
                BazarManage._instance.InvetoryShowTxt(InventoryManage.ttlPulse);
                MissionManage.instance.UpdateMission(23,1);
                break;
                case 11:
                InventoryManage.ttlRepair++;
                BazarManage._instance.InvetoryShowTxt(InventoryManage.ttlRepair);
                MissionManage.instance.UpdateMission(23,1);
                break;
                case 12:
                InventoryManage.ttlFuelpack++;
                BazarManage._instance.InvetoryShowTxt(InventoryManage.ttlFuelpack);
                MissionManage.instance.UpdateMission(23,1);
                break;
                case 13:
                InventoryManage.ttlSpeed++;
                BazarManage._instance.InvetoryShowTxt(InventoryManage.ttlSpeed);
                MissionManage.instance.UpdateMission(23,1);
                break;
                case 14:
                InventoryManage.ttlTeleport++;
                BazarManage._instance.InvetoryShowTxt(InventoryManage.ttlTeleport);
                MissionManage.instance.UpdateMission(23,1);
                break;
                case 15:
                InventoryManage.ttlSeminuke++;
                BazarManage._instance.InvetoryShowTxt(InventoryManage.ttlSeminuke);
                MissionManage.instance.UpdateMission(23,1);
                break;
                case 16:
                InventoryManage.ttlBigNuke++;
                BazarManage._instance.InvetoryShowTxt(InventoryManage.ttlBigNuke);
                MissionManage.instance.UpdateMission(23,1);
                break;
        }        
        // Saving after the switch persists levels, money and inventory whichever branch ran.
        SaveProcess(); 
    }

    public void SetPriceAndDetail(int price, string detail, int animIndex)
    {
        priceTxt.text = "$ " + price;

        // Concatenating with an empty string turns a null detail into empty text instead of null.
        itemdetailTxt.text = "" + detail;

        // The panel for this level's anim index slides in, so the art follows the level that was
        // selected.
        upgradeItemAnim.BringIn(animIndex);
    }

    /// <summary>
    /// Assigns totalHealth the hull cap and then subtracts the cap-minus-health gap, so it ends at
    /// its previous value. The repair bar then shows health over the current hull cap; health 80
    /// with cap 150 gives about 0.53.
    /// </summary>
    void TempCount()
    {
        float _tempNum = HealthHullUpgrade.itemValue[UpgradeItemIndex.healthHullUp_index] - PlayerData.instance.totalHealth;

        PlayerData.instance.totalHealth = HealthHullUpgrade.itemValue[UpgradeItemIndex.healthHullUp_index];

        PlayerData.instance.totalHealth -= _tempNum;

        repairBarMeter.fillAmount = PlayerData.instance.totalHealth / HealthHullUpgrade.itemValue[UpgradeItemIndex.healthHullUp_index];
    }

    public void CheckRefuelAndRepair()
    {
        // The price is the rate times the missing units, truncated to an int. Example: RefuelPrice
        // 2.5, capacity 100 and fuel 37.5 give 2.5 × 62.5 = 156.25, shown as "$ 156".
        refuelPrice = (int)(RefuelPrice * (FuelUpgrade.itemValue[UpgradeItemIndex.fuelUp_index] - PlayerData.instance.fuelCapacity));

        refuelPrice_Txt.text = "$ " + refuelPrice;

        // Bar fill is current over capacity, so the bars stay in step with the prices whenever
        // this runs after an upgrade or after damage.
        fuelBarMeter.fillAmount = PlayerData.instance.fuelCapacity / FuelUpgrade.itemValue[UpgradeItemIndex.fuelUp_index];

        repairPrice = (int)(RepairPrice * (HealthHullUpgrade.itemValue[UpgradeItemIndex.healthHullUp_index] - PlayerData.instance.totalHealth));

        repairPrice_Txt.text = "$ " + repairPrice;

        repairBarMeter.fillAmount = PlayerData.instance.totalHealth / HealthHullUpgrade.itemValue[UpgradeItemIndex.healthHullUp_index];
    }

    /// <summary>
    /// Charges only if the player can afford it; otherwise nothing happens and no message is shown.
    /// refuelPrice has to be up to date, which UpgradeClick ensures by calling
    /// CheckRefuelAndRepair.
    /// </summary>
    public void RefuelClick()
    {
        AudioManager.instance.ClickEvent();

        if (MoneyManage.totalMoney >= refuelPrice)
        {
            refuelPrice_Txt.text = "$ " + 0;
            // BuyMoney has to read refuelPrice before the next line zeroes it, or the refuel would
            // be free.
            BuyMoney(refuelPrice);
            refuelPrice = 0;
            FuelFillFull();
        }
    }

    /// <summary>
    /// There is no affordability check here; BuyMoney clamps at 0, so money 100 against a total of
    /// 300 simply leaves 0.
    /// </summary>
    void RefuelAndRepairAfterGameOver()
    {
        totalFuelAndRepairMoney = refuelPrice + repairPrice;

        BuyMoney(totalFuelAndRepairMoney);

        FuelFillFull();
        HealthFillFull();

        refuelPrice_Txt.text = "$ " + 0;
        repairPrice_Txt.text = "$ " + 0;
        refuelPrice = repairPrice = 0;
    }

    public void FuelFillFull()
    {
        // PlayerData sets the fuel itself, and the bar is forced to full to match rather than
        // recomputed.
        PlayerData.instance.FuelCapacitySet();

        fuelBarMeter.fillAmount = 1;
    }

    public void RepairClick()
    {
        AudioManager.instance.ClickEvent();

        if (MoneyManage.totalMoney >= repairPrice)
        {
            repairPrice_Txt.text = "$ " + 0;
            BuyMoney(repairPrice);
            repairPrice = 0;

            HealthFillFull();
        }
    }

    /// <summary>
    /// Follows RepairClick but skips the money check and the click sound.
    /// </summary>
    void RepairAfterGameOver()
    {
        repairPrice_Txt.text = "$ " + 0;
        BuyMoney(repairPrice);
        repairPrice = 0;

        HealthFillFull();
    }

    public void HealthFillFull()
    {
        // Health is set to healthCapacity, while HealthMeterShow divides by the hull upgrade's
        // value, so the meter reads healthCapacity over that value.
        PlayerData.instance.totalHealth = PlayerData.instance.healthCapacity;

        HealthMeterShow(PlayerData.instance.totalHealth);

        repairBarMeter.fillAmount = 1;
    }

    public void HealthMeterShow(float remainHealth)
    {
        // The fraction of the current hull value left; Unity clamps an Image fillAmount to 0–1.
        healthMeter.fillAmount = remainHealth / HealthHullUpgrade.itemValue[UpgradeItemIndex.healthHullUp_index];
    }

    public void FuelMeterSet(int remainValue)
    {
        // The needle angle is 150 − remain / capacity × 150, so full fuel points to 0° and empty
        // to 150°. Example: 25 of 100 gives 112.5°. The cast to float comes first so the fraction
        // is not truncated by integer division.
        float _fuelMeter = (150 - (float)remainValue / FuelUpgrade.itemValue[UpgradeItemIndex.fuelUp_index] * 150);

        LeanTween.rotateZ(fuelMeterObj, _fuelMeter, 0.3f).setEase(LeanTweenType.easeInBack);
    }

    public void CargoMeterShow(int caValue)
    {
        // The needle angle is cargo / capacity × −150, and the line below adds a −1 offset, so it
        // turns negative as the cargo fills.
        float _cargoMeter = caValue / CargoUpgrade.itemValue[UpgradeItemIndex.cargoUp_index] * -150;
        
        LeanTween.rotateZ(cargoMeterObj, _cargoMeter - 1f, 0.3f).setEase(LeanTweenType.easeInBack);
    }

    public void DeepMeterShow(int deepMeter)
    {
        // The depth text updates on every call, but the heat slots below change only on exact
        // depth values, so a value skipped between calls changes no slot.
        MeterTxt.text = deepMeter + " M";

        // _heatSlotDepth is one sixth of the cooler value, and the cooler value must be at least 6
        // or the modulo below divides by zero. For example, cooler 600 gives _heatSlotDepth 100.
        int _heatSlotDepth = (int)CoolerUpgrade.itemValue[UpgradeItemIndex.coolerUp_index] / 6;

        // While moveIndex is 1, each whole multiple of _heatSlotDepth, up to the cooler value,
        // lights the next heat slot. With _heatSlotDepth 100, depth 300 lights slot 3.
        if ((deepMeter != 0) && (deepMeter % _heatSlotDepth == 0) && ((PlayerMovement.moveIndex == 1) && (deepMeter <= CoolerUpgrade.itemValue[UpgradeItemIndex.coolerUp_index])))
        {
            int _heatSlot = deepMeter / _heatSlotDepth;

            if (_heatSlot < 7)
            {

                // A slot lit here is at least 1, because the depth has to be a nonzero multiple of
                // _heatSlotDepth; slot 0 is lit only by TeleportPlayerOverheatLimitShow.
                heatMeterObj[_heatSlot].SetActive(true);
            }

        }

        // While moveIndex is 4, a slot turns off 5 units before each multiple. With _heatSlotDepth
        // 100, depth 195 turns off slot (195 / 100) + 1 = 2.
        if ((deepMeter != 0) && (deepMeter % _heatSlotDepth == _heatSlotDepth - 5) && ((PlayerMovement.moveIndex == 4) && (deepMeter <= CoolerUpgrade.itemValue[UpgradeItemIndex.coolerUp_index])))
        {
            int _heatSlot = (deepMeter / _heatSlotDepth) + 1;
            if (_heatSlot < 7)
            {
                heatMeterObj[_heatSlot].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Lights every slot up to the depth's layer at once after a teleport. With _heatSlotDepth 100
    /// and depth 250, the layer is 3 and slots 0–2 light. This needs the same minimum cooler value of 6.
    /// </summary>
    public void TeleportPlayerOverheatLimitShow(int deepMeter)
    {
        int _heatSlotDepth = (int)CoolerUpgrade.itemValue[UpgradeItemIndex.coolerUp_index] / 6;

        int _playerHeatLayer = (deepMeter / _heatSlotDepth) + 1;

        // Slots are only switched on here and never off, so slots that were already lit stay lit
        // until ResetHeatLayers clears them.
        for (int i = 0; i < _playerHeatLayer; ++i)
        {
            if (i < 7)
            {

                heatMeterObj[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Turns off every slot across the whole array and resets currentHeatLayer; game over and quit
    /// both call it.
    /// </summary>
    public void ResetHeatLayers()
    {
        currentHeatLayer = 0;

        for (int i = 0; i < heatMeterObj.Length; ++i)
        {
            heatMeterObj[i].SetActive(false);
        }
    }

    //current index && next index

    public void UpgradeItemClick(int index)
    {
        // The old tab is kept so it can slide back. Tabs 0–5 map to categories 1–6, and level 1 is
        // always preselected. Example: tab 3 calls SpeedClick(1), which gives shopIndex 4 and
        // buyIndex 1.
        preIndex = nextIndex;

        nextIndex = index;

        // Resets the level toggles to the first one so the toggle shown matches buyIndex 1.
        SetFirstSelectTgl(nextIndex);

        switch (index)
        {

            case 0:
                FuelClick(1);
                break;

            case 1:
                CargoClick(1);
                break;

            case 2:
                DrillClick(1);
                break;

            case 3:
                SpeedClick(1);
                break;

            case 4:
                HealthClick(1);
                break;

            case 5:
                CoolerClick(1);
                break;

        }

        AudioManager.instance.ClickEvent();

        ForwardAnimBtn(nextIndex);
        BackAnimBtn(preIndex);
    }

    private void ForwardAnimBtn(int index)
    {
        // The selected tab slides to local X 24 and is disabled, so it cannot be clicked again
        // while it is active.
        LeanTween.moveLocalX(upgradeBtns[index].gameObject, 24f, 0.25f);
        upgradeBtns[index].interactable = false;
    }

    private void BackAnimBtn(int index)
    {
        // An index of -1, set by UpgradeClick, means there is no previous tab to slide back.
        if (index >= 0)
        {
            LeanTween.moveLocalX(upgradeBtns[index].gameObject, 124f, 0.25f);
            upgradeBtns[index].interactable = true;
        }
    }

    private void SetFirstSelectTgl(int index)
    {
        itemLevelTglGrp[index].SetAllTogglesOff();
        firstItemLevelTgl[index].isOn = true;
    }

    public void CloseUpgradePanel()
    {
        AudioManager.instance.ClickEvent();

        // Resets to tab 0 so that reopening the shop starts on fuel.
        UpgradeItemClick(0);
    }

    public void SellVisitClick()
    {
        AudioManager.instance.ClickEvent();

        playerPanel.BringIn(1);
    }

    public void UpgradeClick()
    {
        AudioManager.instance.ClickEvent();

        // Cleared so that the UpgradeItemClick call below finds no previous tab to move back.
        nextIndex = -1;

        playerPanel.BringIn(2);
        upgradeItemPanel.BringIn(0);
        // Prices are recomputed before the panel shows, so the refuel and repair buttons charge
        // current amounts.
        CheckRefuelAndRepair();

        UpgradeItemClick(0);
    }

    public void MissionClick()
    {
        AudioManager.instance.ClickEvent();
        playerPanel.BringIn(3);

        MissionManage.instance.MissionPopUp();
    }

    public void BazarVisitClick()
    {
        AudioManager.instance.ClickEvent();

        playerPanel.BringIn(4);
    }

    public void TravelPointSet()
    {
        // Stores the current position as the teleport target and then moves the marker there.
        playerTravelPosition.playerTravelPoinSet = playerTravelPosition.playerCurrentPosition;

        LoadTeleportObj();
    }

    public void LoadTeleportObj()
    {
        teleporterPoint.transform.position = playerTravelPosition.playerTravelPoinSet;
    }

    public void GotoTeleportPoint()
    {
        // Teleports only when isUseTeleportItem is exactly 1; any other value shows the teleport
        // message instead.
        if (playerTravelPosition.isUseTeleportItem == 1)
        {
            AudioManager.instance.PlayerSound(AudioManager.instance.teleport);
            PlayerMovement.instance.TeleportPlayer(0);
        }
        else
        {
            GeneralMessagePopUp._instance.GemPopUpShow(playerTravelPosition.teleportMessage, string.Empty, string.Empty, 7.0f);
        }
    }

    public void LowFuelMessageAnim()
    {
        // Loops alpha back and forth toward 1 over 1 s until StopLowFuelMessage pauses it by id.
        lowfuelID = LeanTween.alphaText(fuelLowMessage.GetComponent<RectTransform>(), 1f, 1f).setLoopPingPong().id;
    }

    public void CargoFullMessageAnim()
    {
        cargofullID = LeanTween.alphaText(cargoFullMessage.GetComponent<RectTransform>(), 1f, 1f).setLoopPingPong().id;
    }


    public void OverHeatingMessageAnim()
    {
        // Overheating also starts the low-health warning image and the low-fuel audio source;
        // StopOverheatMessage stops all three.
        overheatID = LeanTween.alphaText(overHittingMessage.GetComponent<RectTransform>(), 1f, 1f).setLoopPingPong().id;

        LowHealthWarningImageAnim();

        AudioManager.instance.lowFuelSource.Play();
    }

    public void StopLowFuelMessage()
    {
        // The looping tween is paused first, then a short tween fades the text to 0 in 0.1 s.
        LeanTween.pause(lowfuelID);

        LeanTween.alphaText(fuelLowMessage.GetComponent<RectTransform>(), 0, 0.1f);
    }

    public void StopCargoMessage()
    {
        LeanTween.pause(cargofullID);

        LeanTween.alphaText(cargoFullMessage.GetComponent<RectTransform>(), 0, 0.1f);
    }
    
    public void StopOverheatMessage()
    {
        LeanTween.pause(overheatID);

        // A zero duration hides the text at once, unlike the 0.1 s fades used for fuel and cargo.
        LeanTween.alphaText(overHittingMessage.GetComponent<RectTransform>(), 0, 0);

        LowhealthStopWarningImage();

        AudioManager.instance.lowFuelSource.Stop();
    }


    public void ResetAllMessage()
    {

        // Game over and BackGame both call this, so all three warnings end up hidden.
        StopLowFuelMessage();

        StopCargoMessage();

        StopOverheatMessage();


    }

    public void MinimapClick()
    {
        AudioManager.instance.ClickEvent();

        if (isMiniMapShow)
        {
            MiniMapHideClick();
        }
        else
        {
            MiniMapShowClick();
        }
    }

    public void MiniMapHideClick()
    {
        // The hidden position is local X 340, that is 392 minus two 26 offsets.
        LeanTween.moveLocalX(minimapObj, 392f - 26f - 26f, 0.25f).setEase(LeanTweenType.easeInBack);

        isMiniMapShow = false;
    }

    public void MiniMapShowClick()
    {
        LeanTween.moveLocalX(minimapObj, -42f, 0.25f).setEase(LeanTweenType.easeInBack);

        isMiniMapShow = true;
    }

    public void ZoomIn()
    {
        AudioManager.instance.ClickEvent();

        if (zoomIndex > 0)
        {
            zoomIndex--;

            // A smaller orthographic size shows less of the map; from the starting index of 2, two
            // zoom-ins reduce the size by twice zoomValueAdd.
            minimap_Cam.orthographicSize -= zoomValueAdd;
        }
    }

    public void ZoomOut()
    {
        AudioManager.instance.ClickEvent();

        if (zoomIndex < 3)
        {
            zoomIndex++;

            minimap_Cam.orthographicSize += zoomValueAdd;
        }
    }

    public void InventoryClick()
    {
        AudioManager.instance.ClickEvent();

        if (isInventoryShow)
        {
            // Local X −35 is the hidden position and 345 the shown one.
            LeanTween.moveLocalX(inventoryItmObj, -35f , 0.25f).setEase(LeanTweenType.easeInBack);
            isInventoryShow = false;
        }
        else
        {
            LeanTween.moveLocalX(inventoryItmObj, 345f, 0.25f).setEase(LeanTweenType.easeInBack);
            isInventoryShow = true;
        }
    }

    public void PauseClick()
    {
        AudioManager.instance.ClickEvent();

        pausePopUp.SetActive(true);

        // The toggles are refreshed from PlayerPrefs before the popup is used, then the game
        // freezes at timeScale 0.
        SoundCheck();

        Time.timeScale = 0f;
    }

    public void ResumeClick()
    {
        AudioManager.instance.ClickEvent();

        Time.timeScale = 1.0f;

        pausePopUp.SetActive(false);
    }

    public void SaveVisitClick()
    {
        // Invoke runs on scaled time, so timeScale has to be restored first or the delayed save
        // would never run while paused.
        Time.timeScale = 1f;

        AudioManager.instance.ClickEvent();

        savingLoadObj.SetActive(true);

        pausePopUp.SetActive(false);

        // Saves after 0.2 s and hides the overlay at 1.75 s; these are called by name, so renaming
        // SaveProcess or SavingLoad breaks the calls without a compile error.
        Invoke("SaveProcess", 0.2f);
        Invoke("SavingLoad", 1.75f);
    }

    public void SavingAllProcessAtStart()
    {
        savingLoadObj.SetActive(true);

        Invoke("SaveProcess", 0.2f);
        Invoke("SavingLoad", 1.75f);
    }

    void SaveProcess()
    {
        SaveAndLoadData.instance.SaveData();
    }

    void SavingLoad()
    {
        savingLoadObj.SetActive(false);
    }

    public void QuitClick()
    {
        Time.timeScale = 1.0f;
        // Clears only the in-memory money; the "SaveMoney" pref is not touched here.
        MoneyManage.totalMoney = 0;
        GamePlayManage.isPlayGame = false;

        AudioManager.instance.ClickEvent();

        mainPanelObj.SetActive(true);

        Input.multiTouchEnabled = false;

        BackGame();

        pausePopUp.SetActive(false);
    }

    private void SoundCheck()
    {
        // A missing key reads as 1, so both settings show as on until they are first saved.
        int _soundTgl = PlayerPrefs.GetInt("Sound", 1);
        int _musicTgl = PlayerPrefs.GetInt("Music", 1);

        if (_soundTgl == 1)
        {
            sound_bg[0].SetActive(false);
            sound_bg[1].SetActive(true);

            soundTgl.isOn = true;

        }
        else
        {
            sound_bg[0].SetActive(true);
            sound_bg[1].SetActive(false);

            soundTgl.isOn = false;
        }

        if (_musicTgl == 1)
        {

            music_bg[0].SetActive(false);
            music_bg[1].SetActive(true);

            musicTgl.isOn = true;


        }
        else
        {
            music_bg[0].SetActive(true);
            music_bg[1].SetActive(false);

            musicTgl.isOn = false;
        }
    }

    public void SoundToggleClick()
    {

        if (soundTgl.isOn)
        {
            PlayerPrefs.SetInt("Sound", 1);
            // The "Sound" setting mutes only the background source.
            AudioManager.instance.background.mute = false;
            sound_bg[0].SetActive(false);
            sound_bg[1].SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
            AudioManager.instance.background.mute = true;
            sound_bg[0].SetActive(true);
            sound_bg[1].SetActive(false);
        }

    }

    public void MusicToggleClick()
    {

        if (musicTgl.isOn)
        {
            PlayerPrefs.SetInt("Music", 1);

            music_bg[0].SetActive(false);
            music_bg[1].SetActive(true);

            // The "Music" setting mutes the player, click, engine and low-fuel sources.
            AudioManager.instance.playerSource.mute = false;
            AudioManager.instance.clickSource.mute = false;
            AudioManager.instance.playerEngineSource.mute = false;
            AudioManager.instance.lowFuelSource.mute = false;


        }
        else
        {
            PlayerPrefs.SetInt("Music", 0);
            AudioManager.instance.playerSource.mute = true;
            AudioManager.instance.clickSource.mute = true;
            AudioManager.instance.playerEngineSource.mute = true;
            AudioManager.instance.lowFuelSource.mute = true;
            music_bg[0].SetActive(true);
            music_bg[1].SetActive(false);
        }

    }

    //-----------------------------Reset function during gameover-------------

    public void GameOverAndResetData()
    {
                
         // Prices are recomputed from the current fuel and health before being charged, so the
         // charge reflects the state at game over.
         CheckRefuelAndRepair();
         RefuelAndRepairAfterGameOver();

         ResetHeatLayers();

         ResetAllMessage();

         // A missing key reads as 0, so the recovery message is shown once, 2 s later, and
         // RecoverMessageShow then sets the flag to 1.
         if (PlayerPrefs.GetInt("AfterRecoverMessage") == 0)
         {
             Invoke("RecoverMessageShow", 2.0f);
         }
    }

    void RecoverMessageShow()
    {
        PlayerPrefs.SetInt("AfterRecoverMessage", 1);

        GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty, GameMessagesManage.afterRecoveryMessage);
    }

    void BackGame()
    {
        // Stops sound, HUD, ads, player data, missions, powers and the maze spawner, then clears
        // the warnings, after which the main panel is shown by QuitClick.
        AudioManager.instance.QuitSound();

        PlayerData.instance.MeterShow(-1);

        ResetHeatLayers();

        UnityAdvertise._instance.ResetData();

        PlayerData.instance.GameBackFromQuit();

        MissionManage.instance.BackGameStopProcess();

        SpecialPower._instance.StopAllProcess();

        MazeGridSpawner._instance.StopAllProcess();

        ResetAllMessage();
    }

    //--------------Meterial warning Function Start---------------------

    public void WarningImageAnim()
    {
        warningImage.gameObject.SetActive(true);
        // Loops alpha toward 1 over 1 s; StopWarningImage pauses it by id, sets a 0.5 alpha tween
        // and hides the image.
        warningID = LeanTween.alpha(warningImage.GetComponent<RectTransform>(), 1f, 1f).setLoopPingPong().id;
    }

    public void StopWarningImage()
    {
        LeanTween.pause(warningID);
        LeanTween.alpha(warningImage.GetComponent<RectTransform>(), .5f, .1f);
        warningImage.gameObject.SetActive(false);
    }

    public void LowHealthWarningImageAnim()
    {
        lowHealthWarningImage.gameObject.SetActive(true);
        // The same pattern for the low-health image, which OverHeatingMessageAnim also uses.
        lowHealthWarnID = LeanTween.alpha(lowHealthWarningImage.GetComponent<RectTransform>(), 1f, 1f).setLoopPingPong().id;

    }

    public void LowhealthStopWarningImage()
    {
        LeanTween.pause(lowHealthWarnID);
        LeanTween.alpha(lowHealthWarningImage.GetComponent<RectTransform>(), .5f, .1f);
        lowHealthWarningImage.gameObject.SetActive(false);
    }

    //---------------------Meterial warning function finish ----------------

    /// <summary>
    /// Webservice Coin Add And Deduct
    /// </summary>

    public void AddCoinByWebService(int totalUpdateCoins)
    {
         // Replaces the total with the server's value rather than adding to it, then saves it,
         // shows it and reports it to the leaderboard.
         MoneyManage.totalMoney = totalUpdateCoins;
         PlayerPrefs.SetInt("SaveMoney", MoneyManage.totalMoney);
         ttlMoneyTxt.text = "$ "+ totalUpdateCoins ; 
        LeaderboardManage.instance.ReportScore(MoneyManage.totalMoney);
    }

    public void AddMoney(int adMoney)
    {
        // Adds, saves to "SaveMoney", updates the text and reports the new total as a leaderboard
        // score.
        MoneyManage.totalMoney += adMoney;

        PlayerPrefs.SetInt("SaveMoney", MoneyManage.totalMoney);

        ttlMoneyTxt.text = "$ " + MoneyManage.totalMoney;

        LeaderboardManage.instance.ReportScore(MoneyManage.totalMoney);

    }


    public void BuyMoney(int cost)
    {
        // Subtracts and clamps at 0, so 120 − 200 leaves 0. Unlike AddMoney, it reports no score.
        MoneyManage.totalMoney -= cost;

        if (MoneyManage.totalMoney <= 0)
        {
            MoneyManage.totalMoney = 0;
        }

        PlayerPrefs.SetInt("SaveMoney", MoneyManage.totalMoney);

        ttlMoneyTxt.text = "$ " + MoneyManage.totalMoney;
    }

    public void UpdateCoins()
    {
        // Reloads money from the pref, where a missing key reads as 0, and then runs the same
        // timed save and overlay as SaveVisitClick without changing timeScale.
        MoneyManage.totalMoney = PlayerPrefs.GetInt("SaveMoney");
        ttlMoneyTxt.text = "$ " + MoneyManage.totalMoney;
        savingLoadObj.SetActive(true);
        Invoke("SaveProcess", 0.2f);
        Invoke("SavingLoad", 1.75f);

    }

    /// <summary>
    /// Login Message Func
    /// </summary>

    public void ShowLoginMessage()
    {
        // Slides the message to position 0,0,0 after a 0.7 s delay; DisableLoginMessage moves it
        // back up to Y 1050.
        LeanTween.move(loginMessageObj.GetComponent<RectTransform>(), new Vector3(0, 0, 0), 0.3f).setEase(LeanTweenType.easeInBack).setDelay(0.7f);
    }

    public void DisableLoginMessage()
    {
        LeanTween.move(loginMessageObj.GetComponent<RectTransform>(), new Vector3(0, 1050, 0), 0.2f).setEase(LeanTweenType.easeInBack);
    }
}
