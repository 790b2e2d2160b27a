/*
 * Opens a native store rating dialog and a prefilled email draft. RateApp configures the dialog
 * with the store identifiers from the inspector and subscribes OnRatePopUpClose, which only logs
 * the user's choice. MailOpen builds a mailto URL whose subject and body are escaped with %20 for
 * spaces.
 */
using UnityEngine;

public class RateManage : MNFeaturePreview
{
    public static RateManage _instance;
    public string appleId = "";
    public string androidAppUrl = "market://details?id=com.google.earth";

    void Awake()
    {
        // Static reference assigned in Awake, so other scripts can call the rate and mail actions.
        _instance = this;
    }
    public void RateApp()
    {
        MobileNativeRateUs rate = new MobileNativeRateUs("Jack The Miner", "If you enjoy Jack The Miner would you mind taking a moment to rate it? It won't take more than a minute. Thanks for your support.");
        rate.SetAppleId(appleId);
        rate.SetAndroidAppUrl(androidAppUrl);
        // The handler is attached before Start so the result of this dialog is always reported.
        rate.OnComplete += OnRatePopUpClose;
        rate.Start();

    }

    void OnRatePopUpClose(MNDialogResult result)
    {
        switch (result)
            {
                case MNDialogResult.RATED:
                    Debug.Log("Rate Option pickied");
                    break;
                case MNDialogResult.REMIND:
                    Debug.Log("Remind Option pickied");
                    break;
                case MNDialogResult.DECLINED:
                    Debug.Log("Declined Option pickied");
                    break;
            }
    }

    public void MailOpen()
    {
        string email = "";
        string subject = MyEscapeURL("Jack The Miner");
        string body = MyEscapeURL(" ");
        // The recipient is empty, so only the subject and body are filled in when the mail app
        // opens.
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    string MyEscapeURL(string url)
    {
        // EscapeURL encodes spaces as "+". Replacing them with %20 keeps mail clients from showing
        // literal plus signs, so "a b" becomes "a+b" and then "a%20b".
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
