/*
 * Drives the inventory panel: it shows the static item counts from InventoryManage and spends one
 * item per button press, applying its effect to the grid, the player or the HUD. Every use needs a
 * positive deepMeterTotal and a stock above zero; otherwise only the click sound plays. The speed
 * item also runs a self-restarting one-second countdown that turns the speed power off when it
 * reaches zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class ItemInventory : MonoBehaviour
{
    /// <summary>
    /// Seven labels indexed in the same order as the Use methods: pulse, repair, fuel pack, speed,
    /// teleport, semi nuke, big nuke.
    /// </summary>
    public Text[] ttlItemTxt;
    public Text speedCounterTxt;
    /// <summary>
    /// Seconds left on the speed power; reset to 10 on each use.
    /// </summary>
    private int speedTimer = 10;
    public void OpenInventory()
    {
        // Concatenating with string.Empty turns each integer count into label text.
        ttlItemTxt[0].text = string.Empty + InventoryManage.ttlPulse;
        ttlItemTxt[1].text = string.Empty + InventoryManage.ttlRepair;
        ttlItemTxt[2].text = string.Empty + InventoryManage.ttlFuelpack;
        ttlItemTxt[3].text = string.Empty + InventoryManage.ttlSpeed;
        ttlItemTxt[4].text = string.Empty + InventoryManage.ttlTeleport;
        ttlItemTxt[5].text = string.Empty + InventoryManage.ttlSeminuke;
        ttlItemTxt[6].text = string.Empty + InventoryManage.ttlBigNuke;
    }
    public void UsePulseItem()
    {
        AudioManager.instance.OneTimeSound(AudioManager.instance.menuClick);
        if (PlayerData.deepMeterTotal > 0 && InventoryManage.ttlPulse > 0)
        {
            AudioManager.instance.PlayerSound(AudioManager.instance.radar);
            InventoryManage.ttlPulse--;
            ttlItemTxt[0].text = string.Empty + InventoryManage.ttlPulse;
            NewGridSpawner.instance.gridRowsContainer.Pulse(10, 1, 3);
        }

    }
    public void UseRepairItem()
    {
        AudioManager.instance.OneTimeSound(AudioManager.instance.menuClick);
        if (PlayerData.deepMeterTotal > 0 && InventoryManage.ttlRepair > 0)
        {

            InventoryManage.ttlRepair--;
            ttlItemTxt[1].text = string.Empty + InventoryManage.ttlRepair;
            GuiManage.instance.HealthFillFull();
        }


    }
    public void UseFuelPackItem()
    {
        AudioManager.instance.OneTimeSound(AudioManager.instance.menuClick);
        if (PlayerData.deepMeterTotal > 0 && InventoryManage.ttlFuelpack > 0)
        {

            InventoryManage.ttlFuelpack--;
            ttlItemTxt[2].text = string.Empty + InventoryManage.ttlFuelpack;
            GuiManage.instance.FuelFillFull();
        }
    }
    public void UseSpeedItem()
    {
        AudioManager.instance.OneTimeSound(AudioManager.instance.menuClick);
        if (PlayerData.deepMeterTotal > 0 && InventoryManage.ttlSpeed > 0)
        {

            InventoryManage.ttlSpeed--;
            ttlItemTxt[3].text = string.Empty + InventoryManage.ttlSpeed;
            // Stopping the running countdown before starting a new one restarts the ten-second
            // window, instead of running two timers that would both decrement speedTimer.
            speedTimer = 10;
            PlayerMovement.isSpeedPower = true;
            StopCoroutine("SpeedCountDown");
            StartCoroutine("SpeedCountDown");

        }

    }
    public void UseTelePortItem()
    {
        AudioManager.instance.OneTimeSound(AudioManager.instance.menuClick);
        if (PlayerData.deepMeterTotal > 0 && InventoryManage.ttlTeleport > 0)
        {
            // The flag is set before TravelPointSet is called, so it is already 1 when that method
            // runs.
            playerTravelPosition.isUseTeleportItem = 1;
            InventoryManage.ttlTeleport--;
            ttlItemTxt[4].text = string.Empty + InventoryManage.ttlTeleport;
            GuiManage.instance.TravelPointSet();
        }
    }
    public void UseSemiNukeItem()
    {
        AudioManager.instance.OneTimeSound(AudioManager.instance.menuClick);
        if (PlayerData.deepMeterTotal > 0 && InventoryManage.ttlSeminuke > 0)
        {
            AudioManager.instance.PlayerSound(AudioManager.instance.bombBlast);
            InventoryManage.ttlSeminuke--;
            ttlItemTxt[5].text = string.Empty + InventoryManage.ttlSeminuke;
            // In a maze special the blast goes to the grid of the current maze level instead of
            // the normal grid. The big nuke uses the same branch with larger arguments.
            if (!SpecialPower.isMazeSpecial)
                NewGridSpawner.instance.gridRowsContainer.SeimicBlast(5, 2, 1);
            else
                MazeGridSpawner._instance.gridRowsContainer[specialPowerManage.mazeLevelNo].MazeBlastTiles(5, 2);
        }
    }
    public void UseBigNukeItem()
    {
        AudioManager.instance.OneTimeSound(AudioManager.instance.menuClick);
        if (PlayerData.deepMeterTotal > 0 && InventoryManage.ttlBigNuke > 0)
        {
            AudioManager.instance.PlayerSound(AudioManager.instance.bombBlast);
            InventoryManage.ttlBigNuke--;
            ttlItemTxt[6].text = string.Empty + InventoryManage.ttlBigNuke;
            if (!SpecialPower.isMazeSpecial)
                NewGridSpawner.instance.gridRowsContainer.SeimicBlast(8, 2, 2);
            else
                MazeGridSpawner._instance.gridRowsContainer[specialPowerManage.mazeLevelNo].MazeBlastTiles(8, 2);
        }
    }
    /// <summary>
    /// Each pass shows the remaining time, waits one second, decrements and starts a fresh copy of
    /// itself. From 10 the label reads 10s, 9s and so on down to 1s. After the next second
    /// speedTimer hits 0, the label clears and isSpeedPower is turned off, about ten seconds in
    /// all.
    /// </summary>
    IEnumerator SpeedCountDown()
    {

        speedCounterTxt.text = "Overdrive speed " + speedTimer + "s";


        yield return new WaitForSeconds(1);

        speedTimer--;


        if (speedTimer <= 0)
        {
            speedCounterTxt.text = string.Empty;
            PlayerMovement.isSpeedPower = false;
            StopCoroutine("SpeedCountDown");
        }
        else
            StartCoroutine("SpeedCountDown");

    }

}
