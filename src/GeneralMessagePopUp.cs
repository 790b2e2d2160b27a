/*
 * Drives three slide-in panels with LeanTween: a timed gem panel, a general message panel and a
 * watch-ad panel, each moved to y 0 to show and to y 1050 to hide. Closing the general panel also
 * runs the first-run tutorial, showing the next welcome message half a second later until all have
 * been seen. When the low-fuel flag is set, it hands over to PlayerData's watch prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneralMessagePopUp : MonoBehaviour {

    public static GeneralMessagePopUp _instance;
    public GameObject gemMessageShowPopup;
    public Text messgaeTxt, titleTxt, rewardTxt;
    public GameObject SkipBtnObj;
    public GameObject generalMessageShowPopup;
    public Text generalTitleTxt, generalMessageTxt;
    public static int welcomeMessage;
    public GameObject watchAdShowPopup;
    public static bool isPopUpShow;

    private void Awake()
    {
        _instance = this;
        // The flag is static and outlives this object, so Awake clears it. Otherwise a flag left
        // true by an earlier scene would block every later gem popup.
        isPopUpShow = false;
    }


    public void GemPopUpShow(string message,string title, string reward, float waitTime)
    {
        // A call made while a gem popup is open is dropped, not queued.
        if (!isPopUpShow)
        {
            isPopUpShow = true;
            MessgePopUpAnim(message, title, reward, waitTime);
        }
    }

    private void MessgePopUpAnim(string message, string title, string reward, float waitTime)
    {
        messgaeTxt.text = message;
        titleTxt.text = title;
        rewardTxt.text = reward;

        LeanTween.move(gemMessageShowPopup.GetComponent<RectTransform>(), new Vector3(0f, 0f, 0f), 0.3f).setEase(LeanTweenType.linear);
        Invoke("BackPopUp", waitTime);
    }

    public void BackPopUp()
    {
        // CancelInvoke drops the pending automatic close, so closing by hand does not fire a
        // second close later against a newer popup.
        CancelInvoke();
        LeanTween.move(gemMessageShowPopup.GetComponent<RectTransform>(), new Vector3(0f, 1050f, 0f), 0.2f).setEase(LeanTweenType.linear);
        isPopUpShow = false;
    }


    public void GeneralMessageShow(string titleMessage,string message)
    {
        
        generalTitleTxt.text =titleMessage;
        generalMessageTxt.text = message;
        
        // This panel has no open flag, so a second call simply overwrites the text of the one
        // already showing.
        LeanTween.move(generalMessageShowPopup.GetComponent<RectTransform>(), new Vector3(0f, 0f, 0f), 0.3f).setEase(LeanTweenType.linear);

       
    }

    public void GeneralPopUpBack()
    {
        LeanTween.move(generalMessageShowPopup.GetComponent<RectTransform>(), new Vector3(0f, 1050f, 0f), 0.2f).setEase(LeanTweenType.linear);
        AudioManager.instance.ClickEvent();
        // Until the tutorial flag is set, closing any general message, such as a shortage warning,
        // brings up the next welcome message.
        if (PlayerPrefs.GetInt("GamePopShow") == 0)
        {
            Invoke("WelComeMessageShow", 0.5f);
        }

        if (GamePlayManage.isLowFuelMessageShow)
        {
            // The flag is cleared before the call, so the watch prompt opens once per low-fuel
            // message.
            GamePlayManage.isLowFuelMessageShow = false;
            PlayerData.instance.WatchPopUpShow();
        }
    }

    public void WelComeMessageShow()
    {
        GeneralMessageShow(GameMessagesManage.welcomeMessageTitle, GameMessagesManage.welcomeMessage[welcomeMessage]);
        welcomeMessage += 1;

        // With three messages, indices 0, 1 and 2 are shown. After the third, the counter reaches
        // 3 and the flag is set, so closing that last message chains no further.
        if(welcomeMessage>= GameMessagesManage.welcomeMessage.Length)
        {
            SkipBtnObj.SetActive(false);
            PlayerPrefs.SetInt("GamePopShow", 1);
        }
    }

    public void WatchAdShowPopUp()
    {
        LeanTween.move(watchAdShowPopup.GetComponent<RectTransform>(), new Vector3(0f, 0f, 0f), 0.3f).setEase(LeanTweenType.linear);
    }

    public void WatchAdPopUpBack()
    {
        AudioManager.instance.ClickEvent();
        LeanTween.move(watchAdShowPopup.GetComponent<RectTransform>(), new Vector3(0f, 1050f, 0f), 0.2f).setEase(LeanTweenType.linear);
    }

    public void SkipTutorial()
    {
        PlayerPrefs.SetInt("GamePopShow", 1);
        LeanTween.move(generalMessageShowPopup.GetComponent<RectTransform>(), new Vector3(0f, 1050f, 0f), 0.2f).setEase(LeanTweenType.linear);
        SkipBtnObj.SetActive(false);
    }
}
