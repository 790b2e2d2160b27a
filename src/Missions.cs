/*
 * Describes one mission as a serializable record: its display name and text, its kind, its
 * progress toward a target, its reward and a completion flag.
 */
using UnityEngine.UI;
using UnityEngine;

[System.Serializable]
public class Missions
{
    public string missionName;
    /// <summary>
    /// Unity stores an enum field as its number, counted from 0 in declaration order, so reordering
    /// these members changes the kinds of missions already saved.
    /// </summary>
    public enum missionType
    {
        MetalCollect,
        Coalcollect,
        ManganeseCollect,
        SilverCollect,
        OsmiumCollect,
        GoldCollect,
        SapphireCollect,
        UraniumCollect,
        PlutoniumCollect,
        RubyCollect,
        EpitaxiteCollect,
        DiamondCollect,
        deepPlayer,
        clearMap,
        travelBlok,
        GemCollect,
        BlastTile,
        ActiveSpecialPower,
        AllSPUSeFirst,
        StoneDestroy,
        HardStoneDestroy,
        FuelBarrelCollect,
        BazarItemsBuy,
        FUpgradeFuelTank,
        FUpgradeCargo,
        FUpgradeCooler,
        FUpgradeEngine,
        FUpgradeChassis,
        FUpgradeDrill,
        MiningBotUpgrade,
        OverheatMineCollect
    }
    public missionType missionIndex;
    public string missionDetail;
    public int total;
    public int collect;
    public int missionCode;
    public int reward;
    public bool isComplete;
    public Image missionbarImage;
}
