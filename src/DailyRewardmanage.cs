/*
 * Tracks a daily login streak of up to 15 days in PlayerPrefs. DailyRewardSet marks the first run
 * as day 1 and otherwise compares the saved date with now. On a new day it updates the streak,
 * slides the panel in and stamps the current day after a delay. GetReward slides the panel out and
 * pays that day's coins once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardmanage : MonoBehaviour
{

    public static DailyRewardmanage _instance;
    public GameObject[] DaysObj;
    public int[] dailyCoinsValue;
    public Text[] rewadrAmountTxt;
    public GameObject dailyRewardObj;
    private int rewardDay, isGetreward;

    private void Awake()
    {
        _instance = this;

        // dailyCoinsValue and rewadrAmountTxt must be at least as long as DaysObj, because all
        // three share index i.
        for(int i=0;i<DaysObj.Length;i++)
        {
            rewadrAmountTxt[i].text = "+" + dailyCoinsValue[i];
        }
    }

    public void DailyRewardSet()
    {
        if(PlayerPrefs.GetInt("firstTIme")==0)
        {

            PlayerPrefs.SetInt("firstTIme", 1);

            PlayerPrefs.SetInt("RewardDay", 0);
            rewardDay = 0;
            // Saves the date as a culture-formatted string, which dayCheck parses back with
            // Convert.ToDateTime.
            PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now));
            FirstReward();
        }
        else
        {
            dayCheck();
        }


    }

    private void dayCheck()
    {
        string lastPlay = PlayerPrefs.GetString("PlayDate");
        DateTime lastTimePlay = Convert.ToDateTime(lastPlay);
       
        DateTime playTime = DateTime.Now;
        TimeSpan sinceLastPlay = playTime.Subtract(lastTimePlay);

        rewardDay = PlayerPrefs.GetInt("RewardDay");

        // TimeSpan.Days truncates, so 30 hours counts as 1 and continues the streak, while 48
        // hours counts as 2 and resets it. After day 15 the streak wraps back to day 1.
        if (sinceLastPlay.Days==1)
        {
            rewardDay += 1;
            isGetreward = 1;
            if (rewardDay > 15)
            {
                rewardDay = 1;
            }

            dailyRewardObj.SetActive(true);
            PlayerPrefs.SetInt("RewardDay", rewardDay);
            Debug.Log("New Reward!");

            PlayerPrefs.SetString("PlayDate", Convert.ToString(playTime));
            SetDailyReward();

        }
        else if (sinceLastPlay.Days >=2)
        {
            // A gap of two or more days restarts at day 1. PlayDate is saved only when a reward is
            // given.
            dailyRewardObj.SetActive(true);
            rewardDay = 1;
            isGetreward = 1;
            PlayerPrefs.SetInt("RewardDay", rewardDay);
            PlayerPrefs.SetString("PlayDate", Convert.ToString(playTime));
            Debug.Log("MissDay");
            SetDailyReward();

        }
        else
        {
            // On the same day, or with a clock moved backwards, no panel is shown. When logged in,
            // the saving step runs instead.
            if (PlayerLoginData.isLogin)
            {
                GuiManage.instance.SavingAllProcessAtStart();
            }
           
        }
    }

    private void FirstReward()
    {

        rewardDay += 1;
        isGetreward = 1;
        if (rewardDay > 15)
        {
            rewardDay = 1;
        }

        dailyRewardObj.SetActive(true);
        PlayerPrefs.SetInt("RewardDay", rewardDay);

        SetDailyReward();

    }


    private void SetDailyReward()
    {
        // Shows every day up to the current one. The current day is enlarged to 1.25 and hidden
        // until StampEffect reveals it.
        for (int i = 0; i < rewardDay; i++)
        {
            DaysObj[i].gameObject.SetActive(true);
        }

        DaysObj[rewardDay-1].transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
        DaysObj[rewardDay-1].gameObject.SetActive(false);
       

        DailyRewardAnim();

    }

    public void DailyRewardAnim()
    {
        LeanTween.move(dailyRewardObj.GetComponent<RectTransform>(), new Vector3(0f, 0f, 0f), 0.8f).setEase(LeanTweenType.easeSpring);
        StartCoroutine("StampEffect");
    }

    IEnumerator StampEffect()
    {
        // The 1.2 second wait outlasts the 0.8 second slide-in, so the stamp appears once the
        // panel has settled.
        yield return new WaitForSeconds(1.2f);
        DaysObj[rewardDay - 1].gameObject.SetActive(true);
        LeanTween.scale(DaysObj[rewardDay-1], new Vector3(1f, 1f, 1f), 0.01f).setEase(LeanTweenType.easeOutBack);
    }


    public void GetReward()
    {
        AudioManager.instance.ClickEvent();
        LeanTween.move(dailyRewardObj.GetComponent<RectTransform>(), new Vector3(0f, 1550f, 0f), 0.8f).setEase(LeanTweenType.easeInBack);
        // isGetreward makes a repeated press pay nothing. For example, on day 3 it pays
        // dailyCoinsValue[2] once and then clears the flag.
        if (isGetreward == 1)
            GuiManage.instance.AddMoney(dailyCoinsValue[rewardDay - 1]);
        isGetreward = 0;

    }
}
