/*
 * Copies game state between static fields, singleton lists and PlayerPrefs entries, and each list
 * goes through LoadArray on the way back. SaveData gathers upgrade levels, inventory counts, mine
 * items, missions, the travel point and the tile lists, then writes them. LoadData reads the same
 * groups back in. After setting each group's values, it calls that group's owner to refresh.
 * TileColorChange and TileMineValueChange keep the tile lists in MineData current between saves,
 * and TileListData writes those lists on their own. instance stays null until Awake has run.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the game in PlayerPrefs. Money itself lives in "SaveMoney", which GuiManage writes at
/// every change; lists are stored as comma-joined strings.
/// </summary>
public class SaveAndLoadData : MonoBehaviour
{
    public static SaveAndLoadData instance;
    /// <summary>
    /// Set by GetSyncCoin to the saved money at that moment; nothing here updates it when the money
    /// later changes.
    /// </summary>
    public static int totalStoreCoin;

    void Awake()
    {
        instance = this;
    }

    public void GetSyncCoin()
    {
        // A missing key gives 0.
        totalStoreCoin = PlayerPrefs.GetInt("SaveMoney");
    }

    public void TileColorChange(int tileIndex, int colorIndex)
    {
        // Maze tiles report here too; while the maze runs only a colour the main grid's tile
        // really shows is kept.
        if (SpecialPower.isMazeSpecial && !MainTileShows(tileIndex, colorIndex))
            return;
        MineData.instance.mineColorIndex[tileIndex] = colorIndex;
    }

    bool MainTileShows(int tileIndex, int colorIndex)
    {
        // An index outside mineColorIndex makes the maze colour be dropped instead of reading past
        // the grid.
        if (tileIndex < 0 || tileIndex >= MineData.instance.mineColorIndex.Count)
            return false;
        int colomCount = NewGridSpawner.instance.GridCollumns;
        // Tiles are numbered row by row: with 10 columns, tile 23 is row 2, column 3.
        NewGridTile tile = NewGridSpawner.instance.gridRowsContainer.gridRows[tileIndex / colomCount].tiles[tileIndex % colomCount];
        return tile != null && tile.colorIndex == colorIndex;
    }

    public void TileMineValueChange(int tileIndex, int mineValue)
    {
        MineData.instance.mineTileNo[tileIndex] = mineValue;
    }

    public void TileListData()
    {
        // Joining a List<int> gives text such as 3,0,5, which LoadArray splits back into numbers.
        PlayerPrefs.SetString("MineTileNo", string.Join(",", MineData.instance.mineTileNo));
        PlayerPrefs.SetString("MineColorIndex", string.Join(",", MineData.instance.mineColorIndex));
        // Save writes every PlayerPrefs change made so far, including the keys SaveData set before
        // calling this.
        PlayerPrefs.Save();
    }

    public void SaveData()
    {
        // LoadData reads the values back in this slot order, so a change on one side alone shifts
        // every upgrade level.
        int[] upgrades = { UpgradeItemIndex.fuelUp_index, UpgradeItemIndex.cargoUp_index, UpgradeItemIndex.drillUp_index,
            UpgradeItemIndex.speedUp_index, UpgradeItemIndex.healthHullUp_index, UpgradeItemIndex.coolerUp_index };
        PlayerPrefs.SetString("UpgradeData", string.Join(",", upgrades));

        // The same slot rule holds here: LoadData expects these seven counts in this order.
        int[] inventory = { InventoryManage.ttlPulse, InventoryManage.ttlRepair, InventoryManage.ttlFuelpack, InventoryManage.ttlSpeed,
            InventoryManage.ttlTeleport, InventoryManage.ttlSeminuke, InventoryManage.ttlBigNuke };
        PlayerPrefs.SetString("InventoryData", string.Join(",", inventory));

        PlayerPrefs.SetString("MineItemData", string.Join(",", PlayerData.instance.MineItem));
        PlayerPrefs.SetString("MissionData", string.Join(",", MissionManage.instance.missionData));

        // The point is stored as three floats because PlayerPrefs holds only ints, floats and
        // strings.
        PlayerPrefs.SetFloat("TravelPointX", playerTravelPosition.playerTravelPoinSet.x);
        PlayerPrefs.SetFloat("TravelPointY", playerTravelPosition.playerTravelPoinSet.y);
        PlayerPrefs.SetFloat("TravelPointZ", playerTravelPosition.playerTravelPoinSet.z);
        PlayerPrefs.SetInt("UseTeleportItem", playerTravelPosition.isUseTeleportItem);

        // Called last so that its Save also writes every key set above.
        TileListData();
    }

    public void LoadData()
    {
        GuiManage.instance.AddMoney(PlayerPrefs.GetInt("SaveMoney"));

        // The lengths match SaveData's arrays; with no saved entry, every level loads as 0.
        int[] upgrades = LoadArray("UpgradeData", 6);
        UpgradeItemIndex.fuelUp_index = upgrades[0];
        UpgradeItemIndex.cargoUp_index = upgrades[1];
        UpgradeItemIndex.drillUp_index = upgrades[2];
        UpgradeItemIndex.speedUp_index = upgrades[3];
        UpgradeItemIndex.healthHullUp_index = upgrades[4];
        UpgradeItemIndex.coolerUp_index = upgrades[5];
        // Called only after all six levels are assigned, so the refresh sees the loaded values.
        GuiManage.instance.PlayerUpagrade();

        int[] inventory = LoadArray("InventoryData", 7);
        InventoryManage.ttlPulse = inventory[0];
        InventoryManage.ttlRepair = inventory[1];
        InventoryManage.ttlFuelpack = inventory[2];
        InventoryManage.ttlSpeed = inventory[3];
        InventoryManage.ttlTeleport = inventory[4];
        InventoryManage.ttlSeminuke = inventory[5];
        InventoryManage.ttlBigNuke = inventory[6];

        // The length follows the current MineItem array, so a saved list of another length is cut
        // or padded with zeros.
        PlayerData.instance.LoadMineStoreData(LoadArray("MineItemData", PlayerData.instance.MineItem.Length));

        MissionManage.instance.missionData = new List<int>(LoadArray("MissionData", MissionManage.instance.missionObj.Count));
        MissionManage.instance.LoadMissionValue();

        // With 8 rows and 10 columns, each tile list gets 80 entries. A save from a larger grid is
        // cut to fit, and one from a smaller grid ends in zeros.
        int tileCount = NewGridSpawner.instance.GridRows * NewGridSpawner.instance.GridCollumns;
        MineData.instance.mineTileNo = new List<int>(LoadArray("MineTileNo", tileCount));
        MineData.instance.mineColorIndex = new List<int>(LoadArray("MineColorIndex", tileCount));

        // Without a saved point, the current playerTravelPoinSet is kept rather than zeroed.
        if (PlayerPrefs.HasKey("TravelPointX"))
        {
            playerTravelPosition.playerTravelPoinSet = new Vector3(PlayerPrefs.GetFloat("TravelPointX"), PlayerPrefs.GetFloat("TravelPointY"), PlayerPrefs.GetFloat("TravelPointZ"));
        }
        // A missing key gives 0.
        playerTravelPosition.isUseTeleportItem = PlayerPrefs.GetInt("UseTeleportItem");
        GuiManage.instance.LoadTeleportObj();
    }

    /// <summary>
    /// Always returns length values: a missing key or a shorter saved list leaves zeros.
    /// </summary>
    int[] LoadArray(string key, int length)
    {
        int[] values = new int[length];
        string saved = PlayerPrefs.GetString(key);
        if (!string.IsNullOrEmpty(saved))
        {
            string[] parts = saved.Split(',');
            // The loop stops at whichever ends first. For example, "4,7" loaded with length 3
            // gives {4, 7, 0}.
            for (int i = 0; i < length && i < parts.Length; i++)
            {
                // int.Parse throws on a part that isn't a number, such as the empty part in
                // "1,,2".
                values[i] = int.Parse(parts[i]);
            }
        }
        return values;
    }
}
