/*
 * Fills the sell panel with one line per mineral held and sells the whole cargo for its total. The
 * text is rebuilt from PlayerData.MineItem each time, mapped through slotMineral, with prices
 * taken from MineData.mineObj. SellClick then adds the sum as money and empties the cargo.
 */
using UnityEngine;
using UnityEngine.UI;
public class MineralSellData : MonoBehaviour {

    public Text mineralNameTxt, mineralQuantityTxt, mineralValueTxt, mineralTotalTxt;

    // The mineral of each PlayerData.MineItem slot, in the order PlayerData.CargoStore fills them.
    static readonly Minerals.mineralType[] slotMineral = { Minerals.mineralType.Coal, Minerals.mineralType.Manganese, Minerals.mineralType.Metal,
        Minerals.mineralType.Silver, Minerals.mineralType.Gold, Minerals.mineralType.Sapphire, Minerals.mineralType.Uranium,
        Minerals.mineralType.Ruby, Minerals.mineralType.Epitaxite, Minerals.mineralType.Diamond, Minerals.mineralType.Plutonium };

    // The sell panel is brought in by GuiManage.SellVisitClick.
    void OnEnable()
    {
        ShowCargo();
    }

    /// <summary>
    /// A line for each mineral the cargo holds: its name, quantity, sell price and quantity × price,
    /// then the sum, which is returned.
    /// </summary>
    int ShowCargo()
    {
        int totalPrice = 0;
        // All four texts are built by appending, so they are cleared first; otherwise each refresh
        // would repeat the old lines.
        mineralNameTxt.text = mineralQuantityTxt.text = mineralValueTxt.text = mineralTotalTxt.text = string.Empty;
        for (int i = 0; i < slotMineral.Length; i++)
        {
            int quantity = PlayerData.instance.MineItem[i];
            if (quantity == 0)
                continue;
            Minerals mineral = MineData.instance.mineObj.Find(x => x.mineralIndex == slotMineral[i]);
            mineralNameTxt.text += mineral.mineName + "\n";
            mineralQuantityTxt.text += quantity + "\n";
            mineralValueTxt.text += "$ " + mineral.itemSellPrice + "\n";
            // Example: 4 units at 25 each add "$ 100" here and 100 to the total.
            mineralTotalTxt.text += "$ " + quantity * mineral.itemSellPrice + "\n";
            totalPrice += quantity * mineral.itemSellPrice;
        }
        mineralNameTxt.text += "Total";
        mineralTotalTxt.text += "$ " + totalPrice;
        return totalPrice;
    }

    /// <summary>
    /// Sells the whole cargo for the sum shown; an empty cargo sells nothing.
    /// </summary>
    public void SellClick()
    {
        AudioManager.instance.ClickEvent();

        // The sum is recomputed from the cargo as it is now, not from what was last shown.
        int totalPrice = ShowCargo();
        if (totalPrice == 0)
            return;
        GuiManage.instance.AddMoney(totalPrice);
        PlayerData.instance.ResetStoreItems();
        // Redraws so the panel reflects the cargo after the reset.
        ShowCargo();
    }
}
