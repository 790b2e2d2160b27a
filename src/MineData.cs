/*
 * Lays out where minerals sit in the mine grid and starts or restores a game. GameStartAndLoad
 * uses the Startgame PlayerPrefs value to choose between a fresh start and
 * SaveAndLoadData.LoadData. A fresh start zero-fills one slot per grid tile, seeds starting money
 * and sets the first mission. MineIndexSet then places minerals range by range, writing each
 * mineral's enum value into mineTileNo. mineListIndex records every tile already used, so later
 * ranges never reuse one.
 */
using System.Collections.Generic;
using UnityEngine;


public class MineData : MonoBehaviour
{
    public static MineData instance;
    public List<Minerals> mineObj;
    public List<Minerals> OtherMineObj;
    public List<MineralsSpawnRange> mineralsSpawnObj;
    [HideInInspector]
   public List<int> mineListIndex = new List<int>();
    [HideInInspector]
   public List<int> mineTileNo = new List<int>();
    [HideInInspector]
    public List<int> mineColorIndex = new List<int>();

    private int usedTileCount;

    private void Awake()
    {
        instance = this;
        // Stops the device screen from sleeping for the rest of the run; the setting is global,
        // not tied to this object.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }


    // mine data spawn

    public void GameStartAndLoad()
    {
        if (PlayerPrefs.GetInt("Startgame") == 0)
        {
            int tileCount = NewGridSpawner.instance.GridRows * NewGridSpawner.instance.GridCollumns;
            int[] arr = new int[tileCount];

            mineTileNo = new List<int>(arr);
            mineColorIndex = new List<int>(arr);
            PlayerPrefs.SetInt("Startgame", 1);
            //Initial Money or money in between restore
            if (PlayerLoginData.isLogin)
            {
                // A logged-in player starts with their server coins plus 200, floored at 0; e.g.
                // -350 coins gives -150, which becomes 0.
                int startMoney = PlayerLoginData.totalCoins + 200;
                if (startMoney < 0)
                {
                    startMoney = 0;
                }
                PlayerPrefs.SetInt("SaveMoney",startMoney);
                GuiManage.instance.AddMoney(PlayerPrefs.GetInt("SaveMoney"));
            }
            else { GuiManage.instance.AddMoney(200); }
            MissionManage.instance.FirstMissionSet();
            MineIndexSet();
        }
        else {
            //LOAD DATA
            SaveAndLoadData.instance.LoadData();          
        }
    }

    void MineIndexSet()
    {
       
            mineListIndex.Clear();

            for(int i =0; i < mineralsSpawnObj.Count; i++)
            {
                usedTileCount = 0;
                int minIndex = (mineralsSpawnObj[i].minRow - 1) * NewGridSpawner.instance.GridCollumns;
                // Rows are 1-based and maxRow is inclusive, so maxIndex is exclusive. Example with
                // 10 columns, minRow 3, maxRow 5: minIndex 20, maxIndex 50, 30 tiles.
                int maxIndex = (mineralsSpawnObj[i].maxRow - 1) *NewGridSpawner.instance.GridCollumns + NewGridSpawner.instance.GridCollumns;
                int totalRange = maxIndex - minIndex;
                usedTileCount = mineListIndex.FindAll(x => x >= minIndex && x < maxIndex).Count;
                int availableTile =  totalRange - usedTileCount;
                // Capping at the free tiles in range lets the retry loop in
                // GenerateUniqueRandomNumber finish; overlap with an earlier range lowers the cap.
                int spawnCount = availableTile > mineralsSpawnObj[i].totalItem ? mineralsSpawnObj[i].totalItem : availableTile;
                GenerateUniqueRandomNumber(spawnCount, minIndex, maxIndex, (int)mineralsSpawnObj[i].mineralsIndex);
            }

        SaveAndLoadData.instance.TileListData();
             

    }

    void GenerateUniqueRandomNumber(int noOfGenerate, int minCapacity, int maxCapacity, int setIndex)
    {
        for ( int i =0; i < noOfGenerate; i++)
        {
            // Integer Random.Range excludes the maximum, matching the exclusive maxIndex; a taken
            // tile is redrawn until a free one comes up.
            int randomIndex = Random.Range(minCapacity, maxCapacity);
            while (mineListIndex.Contains(randomIndex))
            {
                randomIndex = Random.Range(minCapacity, maxCapacity);
            }
            mineTileNo[randomIndex] = setIndex;
            mineListIndex.Add(randomIndex);
        }
    }
}

[System.Serializable]
public class Minerals
{
    public string mineName;
    public mineralType mineralIndex;
    public int itemSellPrice;
    public int fuelValue;
    public int damageValue;

    public enum mineralType
    {
        /// <summary>
        /// none is 0, the same as the zero-filled tiles, so an unassigned tile reads as none; this
        /// order fixes the ints stored in mineTileNo.
        /// </summary>
        none, Coal, Manganese, Metal, Silver,Osmium,  Gold, Sapphire, Uranium, Plutonium, Ruby, Epitaxite, Diamond, Stone, HeavyStone, Fuel, BigFuel
    , Poudretteite,Tanzanite,RedBeryl, Jadeite, Painite,
        Sonar_SP, Laser_SP, UpgradeResource_SP, Maze_SP, SuperCharge_SP
    }
}

[System.Serializable]
public class MineralsSpawnRange
{    public Minerals.mineralType mineralsIndex;
    public int totalItem;
    public int minRow;
    public int maxRow;
}
