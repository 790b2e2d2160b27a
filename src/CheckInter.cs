/*
 * Polls a fixed web address every two seconds and keeps a public flag telling whether the last
 * finished request came back without an error. Login, purchase and sign-up code read that flag
 * through the static instance.
 */
using UnityEngine;
using System.Collections;

public class CheckInter : MonoBehaviour
{

    public static CheckInter instance;
    /// <summary>
    /// Starts false, so online actions are refused until the first request succeeds.
    /// </summary>
    public bool internetAvailabelStatus;
    public string checkAddress = "http://203.0.113.10";
	bool FbloginCheck;
    void Awake()
    {
        instance = this;
    }



    // Use this for initialization
    void Start()
    {


        InvokeRepeating("CheckInternetTest", 0, 2f);
    }

    void CheckInternetTest()
    {
        StartCoroutine("InternetAvailibility");
    }

    IEnumerator InternetAvailibility()
    {
        WWW www = new WWW(checkAddress);
        yield return www;
        if(!string.IsNullOrEmpty(www.error))
			internetAvailabelStatus = false;
		else
			internetAvailabelStatus = true;
    }
}
