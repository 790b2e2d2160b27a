/*
 * Runs the main-menu account flow: Facebook sign-in, username/password login, registration,
 * password reset and logout, each gated by CheckInter's connectivity flag and sent through
 * WebServiceManagement. At start it waits for connectivity, then initialises the Facebook SDK. An
 * existing Facebook session leads to a profile fetch; otherwise the username and password saved in
 * PlayerPrefs by a login click are used for a silent login. Logging out clears both the static
 * PlayerLoginData and those saved credentials, so the next start does not log in again. Other
 * scripts reach this object, including its no-internet popup, through the static _instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Facebook.Unity;
using Facebook.MiniJSON;
public class RegisterData : MonoBehaviour
{

    public static RegisterData _instance;
    public GameObject noInternetPopUp;
    public PanelManagerWithAnim panelObj;
    public Text userName;
    public GameObject mainPanelObj;
    public GameObject loginPanelObj;
    public GameObject registerPanelObj;
    public CanvasGroup loginCanvasGroup;
    public GameObject logInBtnObj;
    public GameObject logOutBtnObj;
    public GameObject registerBtnObj;
    //login
    public InputField[] loginField;
    public Text loginWarnTxt;
    //register
    public InputField[] registerField;
    public Text registerWarnTxt;

    //forgotpassword
    public InputField[] forgotPwdField;
    public Text forgotWarnTxt;


    void Awake()
    {
        _instance = this;
        // Only one touch is handled at a time across the whole app.
        Input.multiTouchEnabled = false;
    }
    // Use this for initialization
    void Start()
    {
        // Checks every second, starting after half a second, until the connectivity flag is true.
        // FBAutoLogin then cancels itself, so Facebook is initialised only once.
        InvokeRepeating("FBAutoLogin", 0.5f, 1f);
    }

    void FBAutoLogin()
    {
        if (CheckInter.instance.internetAvailabelStatus == true)
        {
            CancelInvoke("FBAutoLogin");
            SearchAutoLogin();
        }

    }
    /// <summary>
    /// Stops the polling, so no automatic login happens unless SearchAutoLogin is called directly.
    /// </summary>
    public void StopAutoLogin()
    {
        CancelInvoke("FBAutoLogin");
    }
    public void SearchAutoLogin()
    {
        FB.Init(SetInit, OnHideUnity);
    }
    void SetInit()
    {
        if (FB.IsLoggedIn)
        {
            OnLoggedIn();

        }
        else
        {
            // These keys are written by LoginClick here and in GamePlayLogin, and cleared by
            // LogOutFromGame. Both must be non-empty for a silent login.
            string userNameLogin = PlayerPrefs.GetString("UserNameLogin");
            string pwdLogin = PlayerPrefs.GetString("UserPass");
            if (userNameLogin != string.Empty && pwdLogin != string.Empty)
            {
                WebServiceManagement._instance.LoginUser(userNameLogin, pwdLogin, 0);
            }

        }

    }

    void OnHideUnity(bool isGameShown)
    {
        Debug.Log("OnHideUnity()");

    }
    void OnLoggedIn()
    {
        // Requests the profile fields that GetUserData reads; its callback runs when the Graph
        // response arrives.
        FB.API("/me?fields=id,name,email,first_name,last_name", HttpMethod.GET, GetUserData);
    }
    public void GetUserData(IGraphResult result)
    {

        var dict = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
        // A failed request has no profile; the email is missing when its permission was declined.
        if (dict == null || !dict.ContainsKey("id"))
            return;
        // Once id is present, first_name, last_name and name are read by index and must exist,
        // since a missing key throws. Only email may be absent, and it is then sent as an empty
        // string.
        object email;
        dict.TryGetValue("email", out email);

        WebServiceManagement._instance.FacebookLoginUser(dict["id"].ToString(), dict["first_name"].ToString(), dict["last_name"].ToString(), dict["name"].ToString(), email == null ? string.Empty : email.ToString(), 0);
    }
    public void FacebookBtnClickEvent()
    {
        // Asks for the profile and email. LoginCallback only continues when a session exists, so a
        // cancelled dialog changes nothing.
        var perms = new List<string>() { "public_profile", "email" };
        FB.LogInWithReadPermissions(perms, LoginCallback);
    }
    void LoginCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            OnLoggedIn();

        }
    }

    /// <summary>
    /// Same flow as GamePlayLogin.LoginClick but passes 0 as the last argument. The credentials are
    /// saved before the server replies.
    /// </summary>
    public void LoginClick()
    {
        AudioManager.instance.ClickEvent();
        if (CheckInter.instance.internetAvailabelStatus == false)
        {
            noInternetPopUp.SetActive(true);
        }
        else
        {

            if (loginField[0].text != string.Empty && loginField[1].text != string.Empty)
            {
                WebServiceManagement._instance.LoginUser(loginField[0].text, loginField[1].text, 0);
                PlayerPrefs.SetString("UserNameLogin", loginField[0].text);
                PlayerPrefs.SetString("UserPass", loginField[1].text);
                loginWarnTxt.text = string.Empty;
            }
            else if (loginField[0].text == string.Empty)
                loginWarnTxt.text = "*insert username";
            else if (loginField[1].text == string.Empty)
                loginWarnTxt.text = "*insert your password";
            else loginWarnTxt.text = "*insert username and your password";
        }
    }
    public void ClearLoginData()
    {
        loginWarnTxt.text = string.Empty;
        loginField[0].text = string.Empty;
        loginField[1].text = string.Empty;
    }
    /// <summary>
    /// GetSyncCoin runs before any check, even when the form is rejected. Fields are first name,
    /// last name, username, email and password, and only the first empty one is reported. A filled
    /// form with a bad email shows "*Invalid email address" without calling the server.
    /// </summary>
    public void RegisterClick()
    {
        AudioManager.instance.ClickEvent();
        if (CheckInter.instance.internetAvailabelStatus == false)
        {
            noInternetPopUp.SetActive(true);
        }
        else
        {
            SaveAndLoadData.instance.GetSyncCoin();
            if (registerField[0].text != string.Empty && registerField[1].text != string.Empty && registerField[2].text != string.Empty && registerField[3].text != string.Empty && registerField[4].text != string.Empty)
            {
                if (isValidEmail(registerField[3].text))
                {
                    WebServiceManagement._instance.RegisterUser(registerField[0].text, registerField[1].text, registerField[2].text, registerField[3].text, registerField[4].text, 0);
                    registerWarnTxt.text = string.Empty;
                }
                else
                    registerWarnTxt.text = "*Invalid email address";
            }
            else if (registerField[0].text == string.Empty)
                registerWarnTxt.text = "*insert first name";
            else if (registerField[1].text == string.Empty)
                registerWarnTxt.text = "*insert last name";
            else if (registerField[2].text == string.Empty)
                registerWarnTxt.text = "*insert username";
            else if (registerField[3].text == string.Empty)
                registerWarnTxt.text = "*insert email address";
            else if (registerField[4].text == string.Empty)
                registerWarnTxt.text = "*insert password address";
            else loginWarnTxt.text = "*insert all field data";
        }
    }
    public void ClearRegisterData()
    {
        registerWarnTxt.text = string.Empty;
        registerField[0].text = string.Empty;
        registerField[1].text = string.Empty;
        registerField[2].text = string.Empty;
        registerField[3].text = string.Empty;
        registerField[4].text = string.Empty;
    }

    /// <summary>
    /// Sends a reset request only for a non-empty address that passes isValidEmail; otherwise the
    /// matching warning is shown.
    /// </summary>
    public void ForgotPwdClick()
    {
        AudioManager.instance.ClickEvent();
        if (CheckInter.instance.internetAvailabelStatus == false)
        {
            noInternetPopUp.SetActive(true);
        }
        else
        {
            if (forgotPwdField[0].text != string.Empty)
            {
                if (isValidEmail(forgotPwdField[0].text))
                {
                    WebServiceManagement._instance.ForgotPassword(forgotPwdField[0].text);
                    forgotWarnTxt.text = string.Empty;
                }
                else
                    forgotWarnTxt.text = "*Invalid email address";
            }
            else
                forgotWarnTxt.text = "*insert email address";
        }

    }
    public void ClearForgotData()
    {
        forgotWarnTxt.text = string.Empty;
        forgotPwdField[0].text = string.Empty;
    }
    public static bool isValidEmail(string inputEmail)
    {
        string strRegex = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
              @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
              @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
        Regex re = new Regex(strRegex);
        if (re.IsMatch(inputEmail))
            return (true);
        else
            return (false);
    }
    /// <summary>
    /// Empties the login form, returns to the main panel and shows the logout button in place of
    /// the login button.
    /// </summary>
    public void RedirectOnMenuScreen()
    {
        ClearLoginData();
        mainPanelObj.SetActive(true);
        loginPanelObj.SetActive(false);
        LogOutActive();
    }
    public void RegisterSucess()
    {
        mainPanelObj.SetActive(true);
        registerPanelObj.SetActive(false);

        LogOutActive();
    }
    void LoginDisable()
    {
        loginPanelObj.SetActive(false);
        loginCanvasGroup.alpha = 1;
    }
    /// <summary>
    /// The Facebook session is closed only when one exists, but the game session is always reset.
    /// </summary>
    public void LogOut()
    {
        if (FB.IsLoggedIn)
        {
            FB.LogOut();

        }
        LogOutFromGame();
    }
    void LogOutFromGame()
    {
        PlayerLoginData.isLogin = false;
        PlayerLoginData.playerID = 0;
        PlayerLoginData.pUserName = string.Empty;
        userName.text = string.Empty;
        logInBtnObj.SetActive(true);
        logOutBtnObj.SetActive(false);
        // Clearing the saved credentials stops SetInit from logging in silently on the next start.
        PlayerPrefs.SetString("UserNameLogin", string.Empty);
        PlayerPrefs.SetString("UserPass", string.Empty);
    }
    /// <summary>
    /// Syncs the login and logout buttons with the static PlayerLoginData.isLogin.
    /// </summary>
    public void CheckLoginOrNot()
    {
        if (PlayerLoginData.isLogin == true)
        {
            LogOutActive();
        }
        else
        {
            LoginActive();
        }
    }
    void LoginActive()
    {
        logInBtnObj.SetActive(true);
        logOutBtnObj.SetActive(false);
    }
    void LogOutActive()
    {
        logInBtnObj.SetActive(false);
        logOutBtnObj.SetActive(true);
    }
    public void UsernameDisplay()
    {
        userName.text = "User name : " + PlayerLoginData.pUserName;
    }

}
