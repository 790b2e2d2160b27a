/*
 * Runs the item shop with seven slots indexed 0 to 6. Each click handler moves the shared
 * highlight under its slot, shows the price, the description and the count already held, and
 * records the index. BuyInventory switches on that index and checks MoneyManage.totalMoney against
 * the item's price in InventoryManage. On success it passes the price to GuiManage.BuyMoney, adds
 * one to the matching static count, refreshes the count label and reports mission 23. OnEnable
 * selects slot 0 every time the shop opens, so a buy always matches the item on display.
 */
using UnityEngine;
using UnityEngine.UI;

public class BazarManage : MonoBehaviour {

    public static BazarManage _instance;
    public Text inventoryDetailTxt,totalItemBuyTxt;
    public GameObject selectObj;
    public Button buybtn;
    /// <summary>
    /// itmesDetail and itmes must each hold at least seven entries, in the same order as the
    /// selectItm indices 0 to 6 that the handlers use.
    /// </summary>
    public string[] itmesDetail;
    public Transform[] itmes;
    /// <summary>
    /// Holds only the price shown in the detail text. BuyInventory does not read it and takes each
    /// price straight from InventoryManage.
    /// </summary>
    private int price;
    /// <summary>
    /// Index of the selected item, read by BuyInventory's switch. It is 0 until a handler runs.
    /// </summary>
    private int selectItm;

	// Use this for initialization
	private void Awake () {

        _instance = this;
    }

    private void OnEnable()
    {
        // Reopening the shop always resets the selection to the first item, and this also plays
        // the click sound.
        PulseClick();
    }

    public void PulseClick()
    {
        ClickEvent();
        // Parenting the highlight and then zeroing its localPosition centres it on the slot. Of
        // all the handlers, only this one also resets localScale to one.
        selectObj.transform.SetParent(itmes[0].transform);
        selectObj.transform.localPosition = Vector3.zero;
        selectObj.transform.localScale = Vector3.one;
        price = InventoryManage.pulsePrice;
        // Builds a yellow rich-text title and price over the description. For example, a price of
        // 150 gives "Pulse", then "$ 150", both coloured, then itmesDetail[0] on the next line.
        inventoryDetailTxt.text = "<color=#FFE400FF>Pulse\n$ " + price + "</color>" + "\n" + itmesDetail[0];
        InvetoryShowTxt(InventoryManage.ttlPulse);
        // The index is stored last, so BuyInventory acts on whichever slot was clicked most
        // recently.
        selectItm = 0;
    }

    public void RepairClick()
    {
        ClickEvent();
        selectObj.transform.SetParent(itmes[1]);
        selectObj.transform.localPosition = Vector3.zero;

        price = InventoryManage.repairPrice;
        inventoryDetailTxt.text = "<color=#FFE400FF>Re-construction\n$ " + price + "</color>" + "\n" + itmesDetail[1];
        InvetoryShowTxt(InventoryManage.ttlRepair);
        selectItm = 1;
    }

    public void FuelPackClick()
    {
        ClickEvent();
        selectObj.transform.SetParent(itmes[2]);
        selectObj.transform.localPosition = Vector3.zero;

        price = InventoryManage.fuelpackPrice;
        inventoryDetailTxt.text = "<color=#FFE400FF>Fuel Pack\n$ " + price + "</color>" + "\n" + itmesDetail[2];
        InvetoryShowTxt(InventoryManage.ttlFuelpack);
        selectItm = 2;
    }

    public void OverSpeedClick()
    {
        ClickEvent();
        selectObj.transform.SetParent(itmes[3]);
        selectObj.transform.localPosition = Vector3.zero;

        price = InventoryManage.speedPrice;
        inventoryDetailTxt.text = "<color=#FFE400FF>Overdrive\n$ " + price + "</color>" + "\n" + itmesDetail[3];
        InvetoryShowTxt(InventoryManage.ttlSpeed);
        selectItm = 3;
    }


    public void TeleportClick()
    {
        ClickEvent();
        selectObj.transform.SetParent(itmes[4]);
        selectObj.transform.localPosition = Vector3.zero;

        price = InventoryManage.teleportPrice;
        inventoryDetailTxt.text = "<color=#FFE400FF>Jump Beacon\n$ " + price + "</color>" + "\n" + itmesDetail[4];
        InvetoryShowTxt(InventoryManage.ttlTeleport);
        selectItm = 4;
    }

    public void SemiNukeClick()
    {
        ClickEvent();
        selectObj.transform.SetParent(itmes[5]);
        selectObj.transform.localPosition = Vector3.zero;

        price = InventoryManage.seminukePrice;
        inventoryDetailTxt.text = "<color=#FFE400FF>Seismic Charge\n$ " + price + "</color>" + "\n" + itmesDetail[5];
        InvetoryShowTxt(InventoryManage.ttlSeminuke);
        selectItm = 5;
    }


    public void BigNukeClick()
    {
        ClickEvent();
        selectObj.transform.SetParent(itmes[6]);
        selectObj.transform.localPosition = Vector3.zero;

        price = InventoryManage.bigNukePrice;
        inventoryDetailTxt.text = "<color=#FFE400FF>Seismic Nuke\n$ " + price + "</color>" + "\n" + itmesDetail[6];
        InvetoryShowTxt(InventoryManage.ttlBigNuke);
        selectItm = 6;
    }

    public void InvetoryShowTxt(int total)
    {
        // The count uses the same yellow colour tag as the titles. For example, 3 gives "CURRENT
        // INVENTORY : 3" with the 3 coloured.
        totalItemBuyTxt.text = "CURRENT INVENTORY : <color=#FFE400FF>"+total+ "</color>";
    }


    void IsBuyItem(int purchaseCoin)
    {
        if(MoneyManage.totalMoney <= purchaseCoin)
        {
            buybtn.interactable = false;
            GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty, "Not Enough Coins Please visit Store");
        }
        else
        {
            buybtn.interactable = true;
        }
    }

    public void BuyInventory()
    {
        ClickEvent();

        // Every case repeats one pattern for its own price and count. A selectItm outside 0 to 6
        // matches no case, so nothing is bought and no message appears.
        switch (selectItm)
        {
            case 0:
              // The >= test lets exact funds buy: totalMoney 500 against a price of 500 passes.
              // The count rises only after BuyMoney has been called, and every item type reports
              // the same mission id 23 with a step of one.
              if (MoneyManage.totalMoney >= InventoryManage.pulsePrice)
               {
                    GuiManage.instance.BuyMoney(InventoryManage.pulsePrice);
                    InventoryManage.ttlPulse += 1;
                    _instance.InvetoryShowTxt(InventoryManage.ttlPulse);
                    MissionManage.instance.UpdateMission(23,1);
               }
               else
               {
                    // With too little money nothing changes except the general message popup, and
                    // the selection stays as it was.
                    GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty, "Not Enough Coins Please visit Store");
               }
                break;

            case 1:

               

                if (MoneyManage.totalMoney >= InventoryManage.repairPrice)
                {
                    GuiManage.instance.BuyMoney(InventoryManage.repairPrice);
                   
                    InventoryManage.ttlRepair += 1;
                    InvetoryShowTxt(InventoryManage.ttlRepair);
                    MissionManage.instance.UpdateMission(23, 1);
                }
                else
                {
                    GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty, "Not Enough Coins Please visit Store");
                }
                break;
            case 2:

               

                if (MoneyManage.totalMoney >= InventoryManage.fuelpackPrice)
                {
                    GuiManage.instance.BuyMoney(InventoryManage.fuelpackPrice);
                   
                    InventoryManage.ttlFuelpack += 1;
                    InvetoryShowTxt(InventoryManage.ttlFuelpack);
                    MissionManage.instance.UpdateMission(23, 1);
                }
                else
                {
                    GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty, "Not Enough Coins Please visit Store");
                }
                break;

            case 3:

              

                if (MoneyManage.totalMoney >= InventoryManage.speedPrice)
                {
                    GuiManage.instance.BuyMoney(InventoryManage.speedPrice);
                   
                    InventoryManage.ttlSpeed += 1;
                    InvetoryShowTxt(InventoryManage.ttlSpeed);
                    MissionManage.instance.UpdateMission(23, 1);
                }
                else
                {
                    GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty, "Not Enough Coins Please visit Store");
                }
                break;

            case 4:

               

                if (MoneyManage.totalMoney >= InventoryManage.teleportPrice)
                {
                    GuiManage.instance.BuyMoney(InventoryManage.teleportPrice);

                    InventoryManage.ttlTeleport += 1;
                    InvetoryShowTxt(InventoryManage.ttlTeleport);
                    MissionManage.instance.UpdateMission(23, 1);
                }
                else
                {
                    GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty, "Not Enough Coins Please visit Store");
                }
                break;

            case 5:

              

                if (MoneyManage.totalMoney >= InventoryManage.seminukePrice)
                {
                    GuiManage.instance.BuyMoney(InventoryManage.seminukePrice);

                    InventoryManage.ttlSeminuke += 1;
                    InvetoryShowTxt(InventoryManage.ttlSeminuke);
                    MissionManage.instance.UpdateMission(23, 1);
                }
                else
                {
                    GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty, "Not Enough Coins Please visit Store");
                }
                break;
            case 6:

                if (MoneyManage.totalMoney >= InventoryManage.bigNukePrice)
                {
                    GuiManage.instance.BuyMoney(InventoryManage.bigNukePrice);

                    InventoryManage.ttlBigNuke += 1;
                    InvetoryShowTxt(InventoryManage.ttlBigNuke);
                    MissionManage.instance.UpdateMission(23, 1);
                }
                else
                {
                    GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty, "Not Enough Coins Please visit Store");
                }
                break;
        }
    }

    /// <summary>
    /// Every handler calls this, so each selection and each buy attempt plays the menu click
    /// through AudioManager.
    /// </summary>
    public void ClickEvent()
    {
        AudioManager.instance.ClickEvent();
    }
}
