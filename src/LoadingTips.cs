/*
 * Each time the object is enabled, shows a randomly chosen tip in quotes. Random.Range excludes
 * its upper bound, so tipMessage must hold at least one entry.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoadingTips : MonoBehaviour
{
    public Text tipTxt;

    void OnEnable()
    {
        int i = Random.Range(0, GameMessagesManage.tipMessage.Length);
        tipTxt.text = "\"" + GameMessagesManage.tipMessage[i] + "\"";

    }
}
