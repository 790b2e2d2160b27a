/*
 * Central audio hub, reachable through the static instance that Awake sets. Short clips play as
 * one-shots: menu and other one-off sounds go through clickSource, player sounds through
 * playerSource, so overlapping clips do not cut each other off. The engine loop is started and
 * stopped on its own source, and ResetSoundAndMusic unmutes all five sources.
 */
using UnityEngine;

using UnityEngine.UI;







public class AudioManager : MonoBehaviour {

    public static AudioManager instance;
    public AudioSource background,playerSource,clickSource,playerEngineSource,lowFuelSource;
    public AudioClip mineralLoad, wallCollaps,drilling,lowhealthWarn,bombBlast,nuclearBlats,teleport,marketSound,teleportTruckSound,radar,jackEngine,menuClick;


    private void Awake()
    {
        instance = this;
        
    }

    public void OneTimeSound(AudioClip clip)
    {
        clickSource.PlayOneShot(clip);
    }

    public void PlayerSound(AudioClip clip)
    {
        playerSource.PlayOneShot(clip);
    }

    public void QuitSound()
    {
        playerEngineSource.Stop();
    }

    public void GamePlaySound()
    {
        playerEngineSource.Play();
    }


    public void ClickEvent()
    {
        OneTimeSound(menuClick);
    }

    public void ResetSoundAndMusic()
    {
        background.mute=false;
        playerSource.mute = false;
        clickSource.mute = false;
        playerEngineSource.mute = false;
        lowFuelSource.mute = false;
    }
}
