/*
 * Sends account and coin requests to a web server and applies the JSON replies to game state and
 * UI. Each public request method builds a WWWForm and passes it to WebserviceData, which appends
 * it to a queue and starts WebserviceCalled. That coroutine sends only the head request, waits for
 * it, hands the reply text to OnDeserialize, removes the head and starts itself again, so requests
 * run one at a time in the order they were made. OnDeserialize turns the text into a dictionary
 * and routes it by action to the matching reply handler, each treating ResultCode "1" as success.
 * Details the handlers need but the reply lacks, such as which screen asked or which shop item,
 * are kept in fields set when the request is made.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Facebook.MiniJSON;

public class WebServiceManagement : MonoBehaviour
{
    public static WebServiceManagement _instance;
    /// <summary>
    /// Each request appends its own relative path to this base, so it must end with a path
    /// separator.
    /// </summary>
    public string serverAddress;

    public PanelManagerWithAnim panelObj;

    /// <summary>
    /// Reassigned per request; the queued WebserviceSchema keeps its own reference, so a new
    /// request does not alter one already waiting.
    /// </summary>
    WWWForm form;

    public GameObject loadingAnimation, gamePlayLoadingAnimation;
    List<WebserviceSchema> webserviceData = new List<WebserviceSchema>();
    /// <summary>
    /// 0 means the request came from the RegisterData screen, any other value the in-game
    /// GamePlayLogin one; the reply handlers read it to pick where to report.
    /// </summary>
    int loginOrRegisterPageClick;
    /// <summary>
    /// Like loginOrRegisterPageClick, these hold the value from the latest call, which is what the
    /// reply handler sees when the answer arrives.
    /// </summary>
    int addCoinType, buyShopIndex;
    /// <summary>
    /// True while a request is in flight; a second WebserviceCalled started meanwhile exits at
    /// once, and the running one picks up the rest of the queue.
    /// </summary>
    bool isLock;
    WWW www;

    private void Awake()
    {
        _instance = this;
    }
    public void RegisterUser(string firstName, string lastName, string userName, string emailAddress, string passWord, int pageClickNo)
    {
        LoadingAnimationManage(true);
        form = new WWWForm();
        form.AddField("firstname", firstName);
        form.AddField("lastname", lastName);
        form.AddField("username", userName);
        form.AddField("email", emailAddress);
        form.AddField("password", passWord);
        loginOrRegisterPageClick = pageClickNo;
        form.AddField("coins",SaveAndLoadData.totalStoreCoin );
        WebserviceData(serverAddress + "register/users", WebserviceAction.Registeration, form);
    }

    public void LoginUser(string userName, string passWord, int pageClickNo)
    {
        LoadingAnimationManage(true);
        form = new WWWForm();
        form.AddField("username", userName);
        form.AddField("password", passWord);
        loginOrRegisterPageClick = pageClickNo;
        WebserviceData(serverAddress + "login/users", WebserviceAction.Login, form);
    }


    public void FacebookLoginUser(string fbId, string firstName, string lastName, string userName, string emailAddress,  int pageClickNo)
    {
        LoadingAnimationManage(true);
        form = new WWWForm();
        form.AddField("facebook_id", fbId);
        form.AddField("firstname", firstName);
        form.AddField("lastname", lastName);
        form.AddField("username", userName);
        form.AddField("email", emailAddress);
        form.AddField("coins",SaveAndLoadData.totalStoreCoin );
        loginOrRegisterPageClick = pageClickNo;
        WebserviceData(serverAddress + "login/facebook", WebserviceAction.Login, form);
    }

    public void ForgotPassword(string emailId)
    {
        LoadingAnimationManage(true);
        form = new WWWForm();
        form.AddField("email", emailId);
        WebserviceData(serverAddress + "login/forgot_password", WebserviceAction.ForgotPassword, form);
    }

    public void AddCoin(int addcoin, int typeIndex)
    {
        // Coin sync is skipped silently when logged out or offline; only type 2 shows the in-game
        // loading image.
        if (PlayerLoginData.isLogin && CheckInter.instance.internetAvailabelStatus)
        {
            if(typeIndex == 2)
            {
                GamePlayLoadImageManage(true);
            }
            form = new WWWForm();
            form.AddField("user_id", PlayerLoginData.playerID);
            form.AddField("coins", addcoin);
            form.AddField("type", typeIndex);
            addCoinType = typeIndex;
            WebserviceData(serverAddress + "coins/add", WebserviceAction.AddManageCoins, form);
        }

    }

    public void DeductCoin(int deductcoin, int index)
    {

        if (PlayerLoginData.isLogin && CheckInter.instance.internetAvailabelStatus)
        {
            GamePlayLoadImageManage(true);
            form = new WWWForm();
            form.AddField("user_id", PlayerLoginData.playerID);
            form.AddField("coins", deductcoin);
            buyShopIndex = index;
            WebserviceData(serverAddress + "coins/deduct", WebserviceAction.DeductManageCoins, form);
        }
    }
    // Webservice manage data
    void WebserviceData(string webserviceLinks, WebserviceAction action, WWWForm formData)
    {
        WebserviceSchema webserviceObj = new WebserviceSchema();
        webserviceObj.webserviceLink = webserviceLinks;
        webserviceObj.actionEvents = action;
        webserviceObj.form = formData;
        webserviceData.Add(webserviceObj);
        // Starting the coroutine on every enqueue has no effect while one is running, because the
        // lock makes the extra one return immediately.
        StartCoroutine("WebserviceCalled");
    }

    // use for webservice
    private IEnumerator WebserviceCalled()
    {
        if (!isLock && webserviceData.Count > 0)
        {
            isLock = true;
            // Only the head entry is sent; it stays in the list until the reply is handled, so its
            // action can still be read after the yield.
            www = new WWW(webserviceData[0].webserviceLink, webserviceData[0].form);
            yield return www;
            
            // A network error hides both loading indicators, since either kind of request may have
            // shown one.
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log((www.error));
                LoadingAnimationManage(false);
                GamePlayLoadImageManage(false);
            }
            else
            {
                try
                {
                    OnDeserialize(www.text, webserviceData[0].actionEvents);
                }
                catch (System.Exception e)
                {
                    // An answer that isn't the expected JSON ends like a network error, so the queue goes on.
                    Debug.Log(e.Message);
                    LoadingAnimationManage(false);
                    GamePlayLoadImageManage(false);
                }
            }
            // Removal and unlock run on every path, so one failed request does not stall the rest
            // of the queue.
            webserviceData.RemoveAt(0);
            isLock = false;
            StartCoroutine("WebserviceCalled");
        }
    }


    /// DESERIALIZE
    public void OnDeserialize(string jsonData, WebserviceAction action)
    {
        // Json.Deserialize output that is not an object becomes null here, and a missing key
        // throws in the handlers; both end in WebserviceCalled's catch.
        Dictionary<string, object> Data = Json.Deserialize(jsonData) as Dictionary<string, object>;
            switch (action)
            {
            case WebserviceAction.Registeration:
                RegisterUser(Data);
                break;
            case WebserviceAction.Login:
                LoginUser(Data);
                break;
            case WebserviceAction.ForgotPassword:
                ForgotPassword(Data);
                break;
            case WebserviceAction.AddManageCoins:
                AddManageCoin(Data, addCoinType);
                break;
            case WebserviceAction.DeductManageCoins:
                DeductManageCoin(Data, buyShopIndex);
                break;
            }
    }

    // REGISTER SUCCESSFULLY
    public void RegisterUser(Dictionary<string, object> data)
    {
        LoadingAnimationManage(false);
        string code = data["ResultCode"].ToString();
        if (code == "1")
        {
            PlayerLoginData.isLogin = true;
            PlayerLoginData.playerID = int.Parse(data["user_id"].ToString());
            PlayerLoginData.pUserName = data["username"].ToString();

            if (loginOrRegisterPageClick == 0)
            {
                RegisterData._instance.RegisterSucess();
            }
            else {
                GamePlayLogin._instance.RegisterSuccess();
            }
     
           // newGameInstall is set here so a later LoginUser does not merge server coins into the
           // local save again.
           PlayerPrefs.SetInt("isSync", 1);
         
            PlayerPrefs.SetInt("newGameInstall", 1);
            RegisterData._instance.UsernameDisplay();
        }
        else
        {
            if (loginOrRegisterPageClick == 0)
            {
                RegisterData._instance.registerWarnTxt.text = data["Message"].ToString();
            }
            else
            {
                GamePlayLogin._instance.registerWarnTxt.text = data["Message"].ToString();
            }

        }
    }


    // LOGIN
    public void LoginUser(Dictionary<string, object> data)
    {
        LoadingAnimationManage(false);
        string code = data["ResultCode"].ToString();
        if (code == "1")
        {
            PlayerLoginData.playerID = int.Parse(data["user_id"].ToString());
            PlayerLoginData.pUserName = data["username"].ToString();
            PlayerLoginData.isLogin = true;
            PlayerLoginData.totalCoins = int.Parse(data["coins"].ToString());
            PlayerPrefs.SetInt("isSync", 1);
            // The first login on this install adds the server coins to the saved money. Example:
            // SaveMoney 150 and server coins 500 give 650, which also becomes totalCoins.
            if (PlayerPrefs.GetInt("newGameInstall") == 0)
            {
                int resultCount = int.Parse(data["coins"].ToString());

                int previousCount = PlayerPrefs.GetInt("SaveMoney");
                int newCount = previousCount + resultCount;
                PlayerPrefs.SetInt("SaveMoney", newCount);
                PlayerPrefs.SetInt("newGameInstall", 1);

                PlayerLoginData.totalCoins = PlayerPrefs.GetInt("SaveMoney");
                // The coin display is refreshed only for a login made from the in-game screen.
                if (loginOrRegisterPageClick == 1)
                {
                    GuiManage.instance.UpdateCoins();
                }
                GuiManage.instance.coinRestoreSuccessPopup.SetActive(true);
            }
            RegisterData._instance.UsernameDisplay();
            if (loginOrRegisterPageClick == 0)
            {
                RegisterData._instance.RedirectOnMenuScreen();
            }
            else {
                GamePlayLogin._instance.LoginSuccess();
            }

        }
        else
        {
            if (loginOrRegisterPageClick == 0)
            {
                RegisterData._instance.loginWarnTxt.text = data["Message"].ToString();
            }
            else
            {
                GamePlayLogin._instance.loginWarnTxt.text = data["Message"].ToString();
            }
        }
    }


    /// <summary>
    /// FORGOT PASSWORD
    /// </summary>
    public void ForgotPassword(Dictionary<string, object> data)
    {
        LoadingAnimationManage(false);
        string code = data["ResultCode"].ToString();
        if (code == "1")
        {
            RegisterData._instance.forgotWarnTxt.text = data["Message"].ToString();
        }
        else
        {
            // Both result codes show the server's message in the same field; only the wording
            // differs.
            RegisterData._instance.forgotWarnTxt.text = data["Message"].ToString();
        }

    }
    // ADD COINS Manage
    public void AddManageCoin(Dictionary<string, object> data, int addType)
    {
        GamePlayLoadImageManage(false);
        string code = data["ResultCode"].ToString();
        if (code == "1")
        {
            PlayerLoginData.totalCoins = int.Parse(data["coins"].ToString());
        }
        else {
            // A failed result opens the same popup used when there is no connection.
            RegisterData._instance.noInternetPopUp.SetActive(true);
        }
    }

    // DEDUCT COINS Manage
    public void DeductManageCoin(Dictionary<string, object> data, int buyIndexByShop)
    {
        GamePlayLoadImageManage(false);
        string code = data["ResultCode"].ToString();
        if (code == "1")
        {
            // Passes the shop index saved in DeductCoin; with several deductions queued, this is
            // the latest one's index.
            GuiManage.instance.PurchaseSuccess(buyIndexByShop);
        }
        else
        {
            RegisterData._instance.noInternetPopUp.SetActive(true);
        }
    }

    //loadeing Animation
    public void LoadingAnimationManage(bool value)
    {
        loadingAnimation.SetActive(value);
    }

    public void GamePlayLoadImageManage(bool value)
    {
        gamePlayLoadingAnimation.SetActive(value);
    }

}

public class WebserviceSchema
{
    public string webserviceLink;
    public WebserviceAction actionEvents;
    public WWWForm form;
}
