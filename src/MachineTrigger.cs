/*
 * Drives one machine on the surface. When an object on layer 10 enters the machine's 2D trigger,
 * the button is shown and a sound plays for the machine's type, along with a one-time explanation
 * popup. Leaving the trigger hides the button again. The popup appears only while its PlayerPrefs
 * key still reads 0, and that key is then set to 1, so each machine explains itself once per saved
 * preferences. TeleportPlayer is public and plays the teleport sound before moving the player, and
 * teleport machines spin rotateObj from Start.
 */
using UnityEngine;

public class MachineTrigger : MonoBehaviour {

    public GameObject buttonObject, rotateObj;
    public bool isTeleport;
    public setMachiene machieneType;
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Enter and exit test the same layer, so the button's shown state follows only objects on
        // layer 10; everything else entering is ignored.
        if (other.gameObject.layer == 10)
        {
        buttonObject.SetActive(true);
        CheckMessage();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.layer == 10)
        {
            buttonObject.SetActive(false);
        }
    }

    public void TeleportPlayer()
    {
        AudioManager.instance.PlayerSound(AudioManager.instance.teleport);
        PlayerMovement.instance.TeleportPlayer(1);
    }

    // rotation
    private void Start()
    {
        if (isTeleport)
        {
            // Turns rotateObj 180 degrees about the z axis over 4 seconds, then back, repeating
            // without end; non-teleport machines never start a tween.
            LeanTween.rotateAround(rotateObj, Vector3.forward, 180, 4f).setLoopPingPong();
        }
    }

    void CheckMessage()
    {        
        switch (machieneType)
        {
            case setMachiene.mission: 
                // PlayerPrefs.GetInt returns 0 for a missing key, so the popup shows on the first
                // visit; the sound after it plays on every entry regardless.
                if (PlayerPrefs.GetInt("MissionMessage") == 0)
                {
                    GeneralMessagePopUp._instance.GeneralMessageShow(GameMessagesManage.MachienTitleMessage[0], GameMessagesManage.MachienMessage[0]);
                PlayerPrefs.SetInt("MissionMessage", 1);
            }
            AudioManager.instance.PlayerSound(AudioManager.instance.marketSound);
                break;
            case setMachiene.upgrade: 
                if (PlayerPrefs.GetInt("UpgradeMessage") == 0)
                {
                    GeneralMessagePopUp._instance.GeneralMessageShow(GameMessagesManage.MachienTitleMessage[1], GameMessagesManage.MachienMessage[1]);
                PlayerPrefs.SetInt("UpgradeMessage", 1);
                }
            AudioManager.instance.PlayerSound(AudioManager.instance.marketSound);
                break;
            case setMachiene.teleport: 
                if (PlayerPrefs.GetInt("TeleportMessage") == 0)
                {
                    GeneralMessagePopUp._instance.GeneralMessageShow(GameMessagesManage.MachienTitleMessage[2], GameMessagesManage.MachienMessage[2]);
                PlayerPrefs.SetInt("TeleportMessage", 1);
                }
            AudioManager.instance.PlayerSound(AudioManager.instance.teleportTruckSound);
                break;
            case setMachiene.sell: 
                if (PlayerPrefs.GetInt("SellMessage") == 0)
                {
                    GeneralMessagePopUp._instance.GeneralMessageShow(GameMessagesManage.MachienTitleMessage[3], GameMessagesManage.MachienMessage[3]);
                PlayerPrefs.SetInt("SellMessage", 1);
                }
            AudioManager.instance.PlayerSound(AudioManager.instance.marketSound);
                break;
            case setMachiene.bazar: 
                if (PlayerPrefs.GetInt("BazarMessage") == 0)
                {
                    GeneralMessagePopUp._instance.GeneralMessageShow(GameMessagesManage.MachienTitleMessage[4], GameMessagesManage.MachienMessage[4]);
                PlayerPrefs.SetInt("BazarMessage", 1);
                }
            AudioManager.instance.PlayerSound(AudioManager.instance.marketSound);
                break;
        }
    }
    


    /// <summary>
    /// none has no case in CheckMessage, so a machine left at none shows its button but plays no
    /// popup or sound.
    /// </summary>
    public enum setMachiene
    {
        none,mission,upgrade, teleport, sell, bazar
    }
}
