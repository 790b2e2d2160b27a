using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The rewarded ad of the watch-ad popup: a finished ad adds fuel and closes the popup.
/// </summary>
public class UnityAdvertise : MonoBehaviour
{
    public static UnityAdvertise _instance;
    public string gameId;
    public string placementId = "rewardedVideo";
    public bool testMode = true;

    // Bumped by each show and by ResetData, so only the latest ad still under way can pay.
    private int adRequestNo;
    private bool isAdShowing;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        Advertisement.Initialize(gameId, testMode);
    }

    public void ShowRewardedAd()
    {
        if (isAdShowing)
            return;
        isAdShowing = true;
        int requestNo = ++adRequestNo;
        Advertisement.Show(placementId, new ShowOptions { resultCallback = result => HandleShowResult(result, requestNo) });
    }

    void HandleShowResult(ShowResult result, int requestNo)
    {
        if (requestNo != adRequestNo)
            return;
        isAdShowing = false;
        if (result == ShowResult.Finished)
        {
            PlayerData.instance.AddFuelAfterWatch();
            GeneralMessagePopUp._instance.WatchAdPopUpBack();
        }
    }

    public void ResetData()
    {
        adRequestNo++;
        isAdShowing = false;
    }
}
