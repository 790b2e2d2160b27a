/*
 * Tracks progress for a fixed list of missions, shows them as a scrollable list of toggles with a
 * detail panel, and plays a reward pop-up for each mission that gets completed. Saved progress
 * comes in as missionData, a list of counts parallel to missionObj. FirstMissionSet or
 * LoadMissionValue copies it into the missions and then builds the list once. Game code reports
 * events through UpdateMission with a numeric code; matching open missions add to or set their
 * count, and a mission that reaches its total is marked complete, paid through GuiManage and
 * queued in missionCompleteList. After each event missionData is rebuilt and a delayed
 * MissionShowPopUp starts a sequence in which MissionAnim and MissionRemove take turns until the
 * queue is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MissionManage : MonoBehaviour
{

    /// <summary>
    /// Set in Awake to the most recently awakened instance; other scripts reach UpdateMission and
    /// the mission window through it.
    /// </summary>
    public static MissionManage instance;

    /// <summary>
    /// Slid into view by MissionAnim and moved back up to y 1050 to hide it; the texts it shows are
    /// set on GuiManage, not on fields of this class.
    /// </summary>
    public GameObject missionPopup;
    public GameObject missionSpawnObj;
    /// <summary>
    /// Mission rows are created under this parent. If it already has any child, SpawnMissionList
    /// builds nothing.
    /// </summary>
    public Transform misisonParent;
    public ToggleGroup missionTglGrp;
    public Scrollbar scrlBar;

    /// <summary>
    /// Toggle of row 0, kept so MissionPopUp can switch it on; it stays null until the list has
    /// been built.
    /// </summary>
    Toggle firstTgl;

    public Text msnTitle;
    public Text msnDetail;
    public Text msnPogress;

    public Image msnFill;

    /// <summary>
    /// A mission's position in this list is its id everywhere else: in row names, in missionData
    /// and in the indices queued in missionCompleteList.
    /// </summary>
    public List<Missions> missionObj = new List<Missions>();
    /// <summary>
    /// Counts parallel to missionObj. LoadMissionValue reads it by index, so it needs at least
    /// missionObj.Count entries. UpdateMission rebuilds it after every event, so this is the list
    /// that reflects current progress.
    /// </summary>
    [HideInInspector]
    public List<int> missionData = new List<int>();

    /// <summary>
    /// Queue of missionObj indices that have completed but not been shown yet. While a pop-up
    /// sequence runs, entry 0 is the one on screen.
    /// </summary>
    List<int> missionCompleteList = new List<int>();

    /// <summary>
    /// This is static, so it is shared by every instance; a new instance starts with no sequence
    /// showing. While it is true, no new pop-up sequence is started; missions that finish in the
    /// meantime only join the queue.
    /// </summary>
    public static bool isMissionShow;
    private void Awake()
    {
        instance = this;
        isMissionShow = false;
    }

    /// <summary>
    /// Starts fresh progress: one zero per mission (12 missions give twelve zeros), then loads
    /// those zeros the same way saved counts are loaded.
    /// </summary>
    public void FirstMissionSet()
    {
        missionData = new int[missionObj.Count].ToList<int>();
        LoadMissionValue();
    }
    /// <summary>
    /// Copies each saved count into collect and marks a mission complete when the count equals its
    /// total. It only ever sets isComplete to true, so a mission already flagged complete in
    /// missionObj stays complete. Ends by building the list.
    /// </summary>
    public void LoadMissionValue()
    {
        for (int i = 0; i < missionObj.Count; i++)
        {
            missionObj[i].collect = missionData[i];
            // Example: total 20 with a saved 20 marks it complete; a saved 19 leaves it open, and
            // its detail bar will show 0.95.
            if (missionData[i] == missionObj[i].total)
            {
                missionObj[i].isComplete = true;
            }
        }
        SpawnMissionList();
    }

    /// <summary>
    /// Builds one row per mission, then opens the window on mission 0.
    /// </summary>
    void SpawnMissionList()
    {
        if (misisonParent.childCount > 0)
            return;

        // Each row takes 60 units of height, so 12 missions make the toggle group 720 tall. Only
        // the height changes; the current width is kept.
        float toggleSize = missionObj.Count * 60;
        missionTglGrp.GetComponent<RectTransform>().sizeDelta = new Vector2(missionTglGrp.GetComponent<RectTransform>().sizeDelta.x, toggleSize);

        for (int i = 0; i < missionObj.Count; i++)
        {
            // Created at the prefab's position, then parented and given scale 1 so the row appears
            // under misisonParent at normal size.
            GameObject spawn = Instantiate(missionSpawnObj, missionSpawnObj.transform.position, Quaternion.identity);
            spawn.transform.SetParent(misisonParent);
            spawn.transform.localScale = Vector3.one;
            // The row name is its index as a string. ShowMissionDetail parses it back, so the name
            // must stay a plain integer.
            spawn.name = string.Empty + i;
            // The Toggle sits on the row's first child, not on the row itself. Joining one group
            // means only one row is selected at a time.
            Toggle tgl = spawn.transform.GetChild(0).GetComponent<Toggle>();
            tgl.group = missionTglGrp;
            // Runs on every value change, both on and off, and passes the row name. spawn is
            // declared inside the loop body, so each closure keeps its own row.
            tgl.onValueChanged.AddListener((x) => { ShowMissionDetail(spawn.name); });
            if(i == 0)
            {
                firstTgl = tgl;
            }
        }
        MissionPopUp();
    }

    /// <summary>
    /// Fills the detail panel for one mission. id must parse as an integer that is a valid index
    /// into missionObj, which holds for the row names built in SpawnMissionList.
    /// </summary>
    void ShowMissionDetail(string id)
    {
        int iD = int.Parse(id);
        msnTitle.text = missionObj[iD].missionName;
        msnDetail.text = missionObj[iD].missionDetail;
        // Progress text, for example "7/10".
        msnPogress.text = missionObj[iD].collect + "/" + missionObj[iD].total;
        if (missionObj[iD].isComplete)
        {
            msnFill.fillAmount = 1;
        }
        else
        {
            // The float casts avoid integer division: 7 of 10 gives 0.7 here, where int division
            // would give 0. A completed mission shows a full bar whatever its count.
            msnFill.fillAmount = ((float)missionObj[iD].collect/ (float)missionObj[iD].total);
        }
       
        // Every display plays the click sound, including the one MissionPopUp triggers.
        ClickEvent();
    }

    /// <summary>
    /// Puts the window into its opening state: all rows off, then row 0 on, scrollbar at 1 and
    /// mission 0 in the detail panel. The explicit ShowMissionDetail("0") needs at least one
    /// mission in missionObj.
    /// </summary>
    public void MissionPopUp()
    {
        missionTglGrp.SetAllTogglesOff();
        if(firstTgl != null)
        {
            firstTgl.isOn = true;
        }
        scrlBar.value = 1;
        ShowMissionDetail("0");
    }
    /// <summary>
    /// Only forwards to the click sound on AudioManager.
    /// </summary>
    public void ClickEvent()
    {
        AudioManager.instance.ClickEvent();
    }

    /// <summary>
    /// CodeIndex picks which mission type the event counts toward, and value is the amount or level
    /// reported. A code with no case changes no mission, but it still rebuilds missionData and
    /// schedules the pop-up check.
    /// </summary>
    public void UpdateMission(int CodeIndex, int value)
    {
        #region minerallist
        switch (CodeIndex)
        {
            // Pattern shared by most cases: every still-open mission of the type adds value. One
            // whose count lands exactly on total is queued by its missionObj index, flagged
            // complete and pays its reward. Example: total 50, collect 45, value 5 gives 50 and
            // completes it. Completed missions ignore later events.
            case 1:
				
                List<Missions> mtlFind = missionObj.Where(x => x.missionIndex == Missions.missionType.MetalCollect).ToList();
                for (int i = 0; i < mtlFind.Count; i++)
                {
                    if (!mtlFind[i].isComplete)
                    {
                        mtlFind[i].collect += value;
                        if (mtlFind[i].collect == mtlFind[i].total)
                        {
                            // IndexOf gives the mission's position in missionObj, which is the id
                            // MissionAnim uses to read its name, reward and detail.
                            missionCompleteList.Add(missionObj.IndexOf(mtlFind[i]));
                            mtlFind[i].isComplete = true;
                            GuiManage.instance.AddMoney(mtlFind[i].reward);
                        }
                    }
                }
                break;
            // Codes 2 to 12 repeat the additive pattern, each for one resource type.
            case 2:
                List<Missions> coalFind = missionObj.Where(x => x.missionIndex == Missions.missionType.Coalcollect).ToList();
                for (int i = 0; i < coalFind.Count; i++)
                {
                    if (!coalFind[i].isComplete)
                    {
                        coalFind[i].collect += value;
                        if (coalFind[i].collect == coalFind[i].total)
                        {
                            missionCompleteList.Add(missionObj.IndexOf(coalFind[i]));
                            coalFind[i].isComplete = true;
                            GuiManage.instance.AddMoney(coalFind[i].reward);
                        }
                    }
                }
                break;
            case 3:
                List<Missions> mangFind = missionObj.Where(x => x.missionIndex == Missions.missionType.ManganeseCollect).ToList();
                for (int i = 0; i < mangFind.Count; i++)
                {
                    if (!mangFind[i].isComplete)
                    {
                        mangFind[i].collect += value;
                        if (mangFind[i].collect == mangFind[i].total)
                        {
                            missionCompleteList.Add(missionObj.IndexOf(mangFind[i]));
                            mangFind[i].isComplete = true;
                            GuiManage.instance.AddMoney(mangFind[i].reward);
                        }
                    }
                }
                break;
            case 4:
                List<Missions> silverFind = missionObj.Where(x => x.missionIndex == Missions.missionType.SilverCollect).ToList();
                for (int i = 0; i < silverFind.Count; i++)
                {
                    if (!silverFind[i].isComplete)
                    {
                        silverFind[i].collect += value;
                        if (silverFind[i].collect == silverFind[i].total)
                        {
                            missionCompleteList.Add(missionObj.IndexOf(silverFind[i]));
                            silverFind[i].isComplete = true;
                            GuiManage.instance.AddMoney(silverFind[i].reward);
                        }
                    }
                }
                break;
            case 5:
                List<Missions> osmiumFind = missionObj.Where(x => x.missionIndex == Missions.missionType.OsmiumCollect).ToList();
                for (int i = 0; i < osmiumFind.Count; i++)
                {
                    if (!osmiumFind[i].isComplete)
                    {
                        osmiumFind[i].collect += value;
                        if (osmiumFind[i].collect == osmiumFind[i].total)
                        {
                            missionCompleteList.Add(missionObj.IndexOf(osmiumFind[i]));
                            osmiumFind[i].isComplete = true;
                            GuiManage.instance.AddMoney(osmiumFind[i].reward);
                        }
                    }


                }
                break;
            case 6:
                List<Missions> goldFind = missionObj.Where(x => x.missionIndex == Missions.missionType.GoldCollect).ToList();
                for (int i = 0; i < goldFind.Count; i++)
                {
                    if (!goldFind[i].isComplete)
                    {
                        goldFind[i].collect += value;
                        if (goldFind[i].collect == goldFind[i].total)
                        {
                            missionCompleteList.Add(missionObj.IndexOf(goldFind[i]));
                            goldFind[i].isComplete = true;
                            GuiManage.instance.AddMoney(goldFind[i].reward);
                        }
                    }
                }
                break;
            case 7:
                List<Missions> sapphireFind = missionObj.Where(x => x.missionIndex == Missions.missionType.SapphireCollect).ToList();
                for (int i = 0; i < sapphireFind.Count; i++)
                {
                    if (!sapphireFind[i].isComplete)
                    {
                        sapphireFind[i].collect += value;
                        if (sapphireFind[i].collect == sapphireFind[i].total)
                        {
                            missionCompleteList.Add(missionObj.IndexOf(sapphireFind[i]));
                            sapphireFind[i].isComplete = true;
                            GuiManage.instance.AddMoney(sapphireFind[i].reward);
                        }
                    }
                }
                break;
            case 8:
                List<Missions> uraniumFind = missionObj.Where(x => x.missionIndex == Missions.missionType.UraniumCollect).ToList();
                for (int i = 0; i < uraniumFind.Count; i++)
                {
                    if (!uraniumFind[i].isComplete)
                    {
                        uraniumFind[i].collect += value;
                        if (uraniumFind[i].collect == uraniumFind[i].total)
                        {
                            missionCompleteList.Add(missionObj.IndexOf(uraniumFind[i]));
                            uraniumFind[i].isComplete = true;
                            GuiManage.instance.AddMoney(uraniumFind[i].reward);
                        }
                    }
                }
                break;
            case 9:
                List<Missions> plutoFind = missionObj.Where(x => x.missionIndex == Missions.missionType.PlutoniumCollect).ToList();
                for (int i = 0; i < plutoFind.Count; i++)
                {
                    if (!plutoFind[i].isComplete)
                    {
                        plutoFind[i].collect += value;
                        if (plutoFind[i].collect == plutoFind[i].total)
                        {
                            missionCompleteList.Add(missionObj.IndexOf(plutoFind[i]));
                            plutoFind[i].isComplete = true;
                            GuiManage.instance.AddMoney(plutoFind[i].reward);
                        }
                    }
                }
                break;
            case 10:
                List<Missions> rubyFind = missionObj.Where(x => x.missionIndex == Missions.missionType.RubyCollect).ToList();
                for (int i = 0; i < rubyFind.Count; i++)
                {
                    if (!rubyFind[i].isComplete)
                    {
                        rubyFind[i].collect += value;
                        if (rubyFind[i].collect == rubyFind[i].total)
                        {
                            missionCompleteList.Add(missionObj.IndexOf(rubyFind[i]));
                            rubyFind[i].isComplete = true;
                            GuiManage.instance.AddMoney(rubyFind[i].reward);
                        }
                    }
                }
                break;
            case 11:
                List<Missions> epitaxiteFind = missionObj.Where(x => x.missionIndex == Missions.missionType.EpitaxiteCollect).ToList();
                for (int i = 0; i < epitaxiteFind.Count; i++)
                {
                    if (!epitaxiteFind[i].isComplete)
                    {
                        epitaxiteFind[i].collect += value;
                        if (epitaxiteFind[i].collect == epitaxiteFind[i].total)
                        {
                            missionCompleteList.Add(missionObj.IndexOf(epitaxiteFind[i]));
                            epitaxiteFind[i].isComplete = true;
                            GuiManage.instance.AddMoney(epitaxiteFind[i].reward);
                        }
                    }
                }
                break;
            case 12:
                List<Missions> diamondFind = missionObj.Where(x => x.missionIndex == Missions.missionType.DiamondCollect).ToList();
                for (int i = 0; i < diamondFind.Count; i++)
                {
                    if (!diamondFind[i].isComplete)
                    {
                        diamondFind[i].collect += value;
                        if (diamondFind[i].collect == diamondFind[i].total)
                        {
                            missionCompleteList.Add(missionObj.IndexOf(diamondFind[i]));
                            diamondFind[i].isComplete = true;
                            GuiManage.instance.AddMoney(diamondFind[i].reward);
                        }
                    }
                }
                break;
            case 13:
                // Code 13 follows the same pattern for its type, but compares instead of adding.
                List<Missions> minuteManFind = missionObj.Where(x => x.missionIndex == Missions.missionType.deepPlayer).ToList();
                for (int i = 0; i < minuteManFind.Count; i++)
                {
                    if (!minuteManFind[i].isComplete)
                    {
                        // Keeps the highest value reported rather than a sum. With collect 40, a
                        // value of 35 is ignored and 50 sets 50; a value equal to total completes
                        // it.
                        if (value >= minuteManFind[i].collect)
                        {
                            minuteManFind[i].collect = value;
                            if (minuteManFind[i].collect == minuteManFind[i].total)
                            {
                                missionCompleteList.Add(missionObj.IndexOf(minuteManFind[i]));
                                minuteManFind[i].isComplete = true;
                                GuiManage.instance.AddMoney(minuteManFind[i].reward);
                            }
                        }
                    }
                }
                break;
            #endregion
            // Codes 14 to 18 count map, travel, gem, blast and special power events with the
            // additive pattern.
            case 14:
                List<Missions> clearMapFind = missionObj.Where(x => x.missionIndex == Missions.missionType.clearMap).ToList();
                for (int i = 0; i < clearMapFind.Count; i++)
                {
                    if (!clearMapFind[i].isComplete)
                    {
                        clearMapFind[i].collect += value;
                        if (clearMapFind[i].collect == clearMapFind[i].total)
                        {
                            missionCompleteList.Add(missionObj.IndexOf(clearMapFind[i]));
                            clearMapFind[i].isComplete = true;
                            GuiManage.instance.AddMoney(clearMapFind[i].reward);
                        }
                    }
                }
                break;
            case 15:
                List<Missions> travelFind = missionObj.Where(x => x.missionIndex == Missions.missionType.travelBlok).ToList();
                for (int i = 0; i < travelFind.Count; i++)
                {
                    if (!travelFind[i].isComplete)
                    {
                        travelFind[i].collect += value;
                        if (travelFind[i].collect == travelFind[i].total)
                        {
                            missionCompleteList.Add(missionObj.IndexOf(travelFind[i]));
                            travelFind[i].isComplete = true;
                            GuiManage.instance.AddMoney(travelFind[i].reward);
                        }
                    }
                }
                break;
            case 16:
                List<Missions> gemFind = missionObj.Where(x => x.missionIndex == Missions.missionType.GemCollect).ToList();
                for (int i = 0; i < gemFind.Count; i++)
                {
                    if (!gemFind[i].isComplete)
                    {
                        gemFind[i].collect += value;
                        if (gemFind[i].collect == gemFind[i].total)
                        {
                            missionCompleteList.Add(missionObj.IndexOf(gemFind[i]));
                            gemFind[i].isComplete = true;
                            GuiManage.instance.AddMoney(gemFind[i].reward);
                        }
                    }
                }
                break;
            case 17:
                List<Missions> blastFind = missionObj.Where(x => x.missionIndex == Missions.missionType.BlastTile).ToList();
                for (int i = 0; i < blastFind.Count; i++)
                {
                    if (!blastFind[i].isComplete)
                    {
                        blastFind[i].collect += value;
                        if (blastFind[i].collect == blastFind[i].total)
                        {
                            missionCompleteList.Add(missionObj.IndexOf(blastFind[i]));
                            blastFind[i].isComplete = true;
                            GuiManage.instance.AddMoney(blastFind[i].reward);
                        }
                    }
                }
                break;
            case 18:
                List<Missions> specialPowerFind = missionObj.Where(x => x.missionIndex == Missions.missionType.ActiveSpecialPower).ToList();
                for (int i = 0; i < specialPowerFind.Count; i++)
                {
                    if (!specialPowerFind[i].isComplete)
                    {
                        specialPowerFind[i].collect += value;
                        if (specialPowerFind[i].collect == specialPowerFind[i].total)
                        {
                            missionCompleteList.Add(missionObj.IndexOf(specialPowerFind[i]));
                            specialPowerFind[i].isComplete = true;
                            GuiManage.instance.AddMoney(specialPowerFind[i].reward);
                        }
                    }
                }
                break;
            case 19:
                // Codes 19 to 21, 23 and 24 to 30 use Find, so only the first mission of that type
                // in missionObj is updated.
                Missions usePUFind = missionObj.Find(x => x.missionIndex == Missions.missionType.AllSPUSeFirst);
                if (!usePUFind.isComplete)
                {
                    usePUFind.collect += value;
                    if (usePUFind.collect == usePUFind.total)
                    {
                        missionCompleteList.Add(missionObj.IndexOf(usePUFind));
                        usePUFind.isComplete = true;
                        GuiManage.instance.AddMoney(usePUFind.reward);
                    }
                }
                break;
            case 20:
                Missions desrStone = missionObj.Find(x => x.missionIndex == Missions.missionType.StoneDestroy);
                if (!desrStone.isComplete)
                {
                    desrStone.collect += value;
                    if (desrStone.collect == desrStone.total)
                    {
                        missionCompleteList.Add(missionObj.IndexOf(desrStone));
                        desrStone.isComplete = true;
                        GuiManage.instance.AddMoney(desrStone.reward);
                    }
                }
                break;
            case 21:
                Missions desrhardStone = missionObj.Find(x => x.missionIndex == Missions.missionType.HardStoneDestroy);
                if (!desrhardStone.isComplete)
                {
                    desrhardStone.collect += value;
                    if (desrhardStone.collect == desrhardStone.total)
                    {
                        missionCompleteList.Add(missionObj.IndexOf(desrhardStone));
                        desrhardStone.isComplete = true;
                        GuiManage.instance.AddMoney(desrhardStone.reward);
                    }
                }
                break;
            case 22:
                // Code 22 uses Where like the resource cases, so every fuel barrel mission
                // advances.
                List<Missions> fuelBarrelFind = missionObj.Where(x => x.missionIndex == Missions.missionType.FuelBarrelCollect).ToList();
                for (int i = 0; i < fuelBarrelFind.Count; i++)
                {
                    if (!fuelBarrelFind[i].isComplete)
                    {
                        fuelBarrelFind[i].collect += value;
                        if (fuelBarrelFind[i].collect == fuelBarrelFind[i].total)
                        {
                            missionCompleteList.Add(missionObj.IndexOf(fuelBarrelFind[i]));
                            fuelBarrelFind[i].isComplete = true;
                            GuiManage.instance.AddMoney(fuelBarrelFind[i].reward);
                        }
                    }
                }
                break;
            case 23:
                Missions buyPowerUpFind = missionObj.Find(x => x.missionIndex == Missions.missionType.BazarItemsBuy);
                if (!buyPowerUpFind.isComplete)
                {
                    buyPowerUpFind.collect += value;
                    if (buyPowerUpFind.collect == buyPowerUpFind.total)
                    {
                        missionCompleteList.Add(missionObj.IndexOf(buyPowerUpFind));
                        buyPowerUpFind.isComplete = true;
                        GuiManage.instance.AddMoney(buyPowerUpFind.reward);
                    }
                }
                break;
            case 24:
                Missions fueltankUpgrade = missionObj.Find(x => x.missionIndex == Missions.missionType.FUpgradeFuelTank);
                if (!fueltankUpgrade.isComplete)
                {
                    fueltankUpgrade.collect += value;
                    if (fueltankUpgrade.collect == fueltankUpgrade.total)
                    {
                        missionCompleteList.Add(missionObj.IndexOf(fueltankUpgrade));
                        // A finished fuel tank upgrade also reports one step to code 30. Its own
                        // entry is queued first, so it shows before the mining bot mission if that
                        // one completes too. The nested call rebuilds missionData and may schedule
                        // its own pop-up check; the isMissionShow test keeps that from starting a
                        // second sequence.
                        UpdateMission(30, 1);
                        fueltankUpgrade.isComplete = true;
                        GuiManage.instance.AddMoney(fueltankUpgrade.reward);
                    }
                }
                break;
            case 25:
                Missions cargoUpgrade = missionObj.Find(x => x.missionIndex == Missions.missionType.FUpgradeCargo);
                if (!cargoUpgrade.isComplete)
                {
                    // Codes 25 to 29 store value as the current level instead of adding, so value
                    // 3 with total 3 completes no matter what was stored before.
                    cargoUpgrade.collect = value;
                    if (cargoUpgrade.collect == cargoUpgrade.total)
                    {
                        missionCompleteList.Add(missionObj.IndexOf(cargoUpgrade));
                        // As with the fuel tank, a finished cargo, cooler, engine or chassis
                        // upgrade reports one step to the mining bot mission.
                        UpdateMission(30, 1);
                        cargoUpgrade.isComplete = true;
                        GuiManage.instance.AddMoney(cargoUpgrade.reward);
                    }
                }
                break;
            case 26:
                Missions coolerUpgrade = missionObj.Find(x => x.missionIndex == Missions.missionType.FUpgradeCooler);
                if (!coolerUpgrade.isComplete)
                {
                    coolerUpgrade.collect = value;
                    if (coolerUpgrade.collect == coolerUpgrade.total)
                    {
                        missionCompleteList.Add(missionObj.IndexOf(coolerUpgrade));
                        UpdateMission(30, 1);
                        coolerUpgrade.isComplete = true;
                        GuiManage.instance.AddMoney(coolerUpgrade.reward);
                    }
                }
                break;
            case 27:
                Missions engineUpgrade = missionObj.Find(x => x.missionIndex == Missions.missionType.FUpgradeEngine);
                if (!engineUpgrade.isComplete)
                {
                    engineUpgrade.collect = value;
                    if (engineUpgrade.collect == engineUpgrade.total)
                    {
                        missionCompleteList.Add(missionObj.IndexOf(engineUpgrade));
                        UpdateMission(30, 1);
                        engineUpgrade.isComplete = true;
                        GuiManage.instance.AddMoney(engineUpgrade.reward);
                    }
                }
                break;
            case 28:
                Missions chassisUpgrade = missionObj.Find(x => x.missionIndex == Missions.missionType.FUpgradeChassis);
                if (!chassisUpgrade.isComplete)
                {
                    chassisUpgrade.collect = value;
                    if (chassisUpgrade.collect == chassisUpgrade.total)
                    {
                        missionCompleteList.Add(missionObj.IndexOf(chassisUpgrade));
                        UpdateMission(30, 1);
                        chassisUpgrade.isComplete = true;
                        GuiManage.instance.AddMoney(chassisUpgrade.reward);
                    }
                }
                break;
            case 29:
                Missions drillUpgrade = missionObj.Find(x => x.missionIndex == Missions.missionType.FUpgradeDrill);
                if (!drillUpgrade.isComplete)
                {
                    // Same absolute level as codes 25 to 28, but a finished drill upgrade does not
                    // report to code 30.
                    drillUpgrade.collect = value;
                    if (drillUpgrade.collect == drillUpgrade.total)
                    {
                        missionCompleteList.Add(missionObj.IndexOf(drillUpgrade));
                        drillUpgrade.isComplete = true;
                        GuiManage.instance.AddMoney(drillUpgrade.reward);
                    }
                }
                break;
            case 30:
                Missions miningBotUpgrade = missionObj.Find(x => x.missionIndex == Missions.missionType.MiningBotUpgrade);
                if (!miningBotUpgrade.isComplete)
                {
                    // Adds value. Upgrades from codes 24 to 28 each report 1 here, so with a total
                    // of 3 the third finished upgrade completes it.
                    miningBotUpgrade.collect += value;
                    if (miningBotUpgrade.collect == miningBotUpgrade.total)
                    {
                        missionCompleteList.Add(missionObj.IndexOf(miningBotUpgrade));
                        miningBotUpgrade.isComplete = true;
                        GuiManage.instance.AddMoney(miningBotUpgrade.reward);
                    }
                }
                break;
            case 31:
                // Code 31 returns to the additive pattern, applied to every mission of its type.
                List<Missions> overheatFind = missionObj.Where(x => x.missionIndex == Missions.missionType.OverheatMineCollect).ToList();
                for (int i = 0; i < overheatFind.Count; i++)
                {
                    if (!overheatFind[i].isComplete)
                    {
                        overheatFind[i].collect += value;
                        if (overheatFind[i].collect == overheatFind[i].total)
                        {
                            missionCompleteList.Add(missionObj.IndexOf(overheatFind[i]));
                            overheatFind[i].isComplete = true;
                            GuiManage.instance.AddMoney(overheatFind[i].reward);
                        }
                    }
                }
                break;
        }

        // Rebuilds the saved counts from current progress in missionObj order, so passing this
        // list to LoadMissionValue restores the same state.
        missionData = missionObj.Select(x => x.collect).ToList<int>();
		
        if (!isMissionShow)
        {
            // Waits one second before showing anything. Several events within that second each
            // schedule a call, but only one of them can start a sequence.
            Invoke("MissionShowPopUp", 1f);
        }

    }

    /// <summary>
    /// Starts a sequence only if something is queued and none is running. The flag is set before
    /// MissionAnim, so later scheduled calls do nothing while it plays.
    /// </summary>
    void MissionShowPopUp()
    {
        if (missionCompleteList.Count > 0 && !isMissionShow)
        {
            isMissionShow = true;
            MissionAnim();
        }
    }

    /// <summary>
    /// Shows the head of the queue, entry 0. It stays queued until MissionRemove drops it.
    /// </summary>
    void MissionAnim()
    {
        GuiManage.instance.missionTitle.text = missionObj[missionCompleteList[0]].missionName;
        // The reward appears with a dollar sign; the money itself was already added in
        // UpdateMission when the mission completed.
        GuiManage.instance.missionReward.text = "$ " + missionObj[missionCompleteList[0]].reward;
        GuiManage.instance.missionDetail.text = missionObj[missionCompleteList[0]].missionDetail;
        // Timeline for each entry: slides in from 0.1 s to 0.4 s, stays, slides out from 2.5 s to
        // 2.7 s.
        LeanTween.move(missionPopup.GetComponent<RectTransform>(), new Vector3(0, 0, 0), 0.3f).setEase(LeanTweenType.linear).setDelay(0.1f);
        LeanTween.move(missionPopup.GetComponent<RectTransform>(), new Vector3(0, 1050, 0), 0.2f).setEase(LeanTweenType.linear).setDelay(2.5f);
        // Runs at 3.0 s, after the exit slide has ended, so the next entry starts from the hidden
        // position.
        Invoke("MissionRemove", 3.0f);
    }

    /// <summary>
    /// Hides the pop-up at once and cancels every pending Invoke on this object. That includes a
    /// scheduled MissionShowPopUp and the MissionRemove that would have moved the queue forward,
    /// so the queue is emptied and the next completion starts a new sequence.
    /// </summary>
    public void BackGameStopProcess()
    {
        LeanTween.move(missionPopup.GetComponent<RectTransform>(), new Vector3(0, 1050, 0), 0.2f).setEase(LeanTweenType.linear);
        CancelInvoke();
        // Queued completions that were never shown are dropped. Their rewards were already paid in
        // UpdateMission.
        missionCompleteList.Clear();
        isMissionShow = false;
    }
    /// <summary>
    /// Drops the entry that was just shown. If the queue is now empty, the sequence ends and the
    /// flag is cleared; otherwise the next entry plays at once with the same timing. Missions
    /// completed while a sequence runs are picked up here, not by a new sequence.
    /// </summary>
    public void MissionRemove()
    {
        
        // Entry 0 is the mission MissionAnim just displayed, so removing it moves the queue on by
        // one.
        missionCompleteList.RemoveAt(0);
        if(missionCompleteList.Count == 0 && isMissionShow)
        {
            isMissionShow = false;
        }
        else
        {
            MissionAnim();
        }
    }

}
