// Stand-in for the native dialogs plugin's rate-us dialog (MNFeaturePreview, MobileNativeRateUs, MNDialogResult).
using System;
using UnityEngine;

public enum MNDialogResult { RATED, REMIND, DECLINED }

public class MNFeaturePreview : MonoBehaviour { }

public class MobileNativeRateUs
{
    /// <summary>The button the user presses in the dialog.</summary>
    public static MNDialogResult answer = MNDialogResult.REMIND;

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
        Debug.Log("Rate dialog: " + title + " - " + message + " -> " + answer);
        if (answer == MNDialogResult.RATED && !string.IsNullOrEmpty(androidAppUrl)) Application.OpenURL(androidAppUrl);
        OnComplete?.Invoke(answer);
    }
}
