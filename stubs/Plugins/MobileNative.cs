// Stand-in for the native dialogs plugin's rate-us dialog (MNFeaturePreview, MobileNativeRateUs, MNDialogResult): the
// dialog shows until one of its buttons is pressed (Press); RATED opens the android store page, as the native dialog does.
using System;
using UnityEngine;

public enum MNDialogResult { RATED, REMIND, DECLINED }

public class MNFeaturePreview : MonoBehaviour { }

public class MobileNativeRateUs
{
    static MobileNativeRateUs showing;

    public event Action<MNDialogResult> OnComplete;
    readonly string title, message;
    string appleId, androidAppUrl;

    public MobileNativeRateUs(string title, string message)
    {
        this.title = title;
        this.message = message;
    }

    public void SetAppleId(string id) => appleId = id;
    public void SetAndroidAppUrl(string url) => androidAppUrl = url;

    public void Start()
    {
        Debug.Log("Rate dialog: " + title + " - " + message);
        showing = this;
    }

    /// <summary>Presses that button of the dialog showing; false when none shows.</summary>
    public static bool Press(MNDialogResult answer)
    {
        var d = showing;
        if (d == null) return false;
        showing = null;
        if (answer == MNDialogResult.RATED && !string.IsNullOrEmpty(d.androidAppUrl)) Application.OpenURL(d.androidAppUrl);
        d.OnComplete?.Invoke(answer);
        return true;
    }
}
