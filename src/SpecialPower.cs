using UnityEngine;

/// <summary>
/// The five powers a power tile starts: sonar, laser, resource upgrade, maze and supercharge.
/// </summary>
public class SpecialPower : MonoBehaviour
{
    public static SpecialPower _instance;
    public static bool isMazeSpecial, isLaserSpecial, isSuperChargeSpecial;

    public int sonarRange = 10;
    public float laserTime = 10f;
    public float superChargeTime = 10f;

    private bool isMazePlayed;

    void Awake()
    {
        _instance = this;
    }

    public void SonarSpecialPower()
    {
        AudioManager.instance.PlayerSound(AudioManager.instance.radar);
        NewGridSpawner.instance.gridRowsContainer.Pulse(sonarRange, 1, 3);
        PowerUsed(0);
    }

    public void LaserSpecialPower()
    {
        isLaserSpecial = true;
        // A second laser restarts the time instead of stacking.
        CancelInvoke("LaserEnd");
        Invoke("LaserEnd", laserTime);
        PowerUsed(1);
    }

    void LaserEnd()
    {
        isLaserSpecial = false;
    }

    public void UpgradeResourcesToNextLevel()
    {
        NewGridSpawner.instance.gridRowsContainer.NextTireResources();
        PowerUsed(2);
    }

    public void MazeSpecialPower()
    {
        playerTravelPosition.playerBackPosition = PlayerMovement.instance.transform.position;
        // The first maze plays level 0, each later one the next level round the list.
        if (isMazePlayed)
        {
            specialPowerManage.mazeLevelNo = (specialPowerManage.mazeLevelNo + 1) % MazeGridSpawner._instance.gridRowsContainer.Length;
        }
        isMazePlayed = true;
        isMazeSpecial = true;
        PlayerMovement.instance.MoveToMazeGrid();
        MazeGridSpawner._instance.MazeStart();
        PowerUsed(3);
    }

    public void SuperChargeSpecialPower()
    {
        isSuperChargeSpecial = true;
        CancelInvoke("SuperChargeEnd");
        Invoke("SuperChargeEnd", superChargeTime);
        PowerUsed(4);
    }

    void SuperChargeEnd()
    {
        isSuperChargeSpecial = false;
    }

    public void PlayerBackFromMaze()
    {
        isMazeSpecial = false;
        PlayerMovement.instance.PlayerBackSetFromMaze(playerTravelPosition.playerBackPosition);
    }

    /// <summary>
    /// Code 18 counts every use; code 19 counts the first use of each power, once ever.
    /// </summary>
    void PowerUsed(int powerNo)
    {
        MissionManage.instance.UpdateMission(18, 1);
        if (PlayerPrefs.GetInt("FirstSpecialPower" + powerNo) == 0)
        {
            PlayerPrefs.SetInt("FirstSpecialPower" + powerNo, 1);
            MissionManage.instance.UpdateMission(19, 1);
        }
    }

    public void StopAllProcess()
    {
        CancelInvoke();
        isLaserSpecial = false;
        isSuperChargeSpecial = false;
        isMazeSpecial = false;
    }
}
