/*
 * Handles the in-game login and sign-up forms. Each click first checks the shared connectivity
 * flag, then validates the input fields and hands them to the web service, while the success
 * callbacks hide the panels. Fields are addressed by fixed index. A login attempt saves the
 * entered username and password to PlayerPrefs, where RegisterData reads them for automatic login
 * on a later start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
public class GamePlayLogin : MonoBehaviour
{
    public static GamePlayLogin _instance;
    public GameObject noInternetPopUp;

    public GameObject loginPageObj;
    public GameObject registerPageObj;
    public GameObject LoginPanelObj;
    //login
    public InputField[] loginField;
    public Text loginWarnTxt;
    //register
    public InputField[] registerField;
    public Text registerWarnTxt;
    void Awake()
    {
        _instance = this;
    }
    /// <summary>
    /// Shows the no-internet popup when offline; otherwise sends both fields with 1 as the last
    /// argument, where RegisterData sends 0 for the same call. The credentials are stored before
    /// the server answers, so they are saved even if the login is refused.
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
                WebServiceManagement._instance.LoginUser(loginField[0].text, loginField[1].text, 1);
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
    /// The coin sync runs before any field check, so it happens even when the form is rejected.
    /// Fields are read as first name, last name, username, email and password, and only the first
    /// empty one is reported: with a first name but no last name the text becomes "*insert last
    /// name".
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
                    WebServiceManagement._instance.RegisterUser(registerField[0].text, registerField[1].text, registerField[2].text, registerField[3].text, registerField[4].text, 1);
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
    public void LoginSuccess()
    {
        LoginPanelObj.SetActive(false);
    }
    /// <summary>
    /// Hides the whole login panel and also resets the inner pages, so the login page rather than
    /// the register page is showing next time the panel opens.
    /// </summary>
    public void RegisterSuccess()
    {
        LoginPanelObj.SetActive(false);
        registerPageObj.SetActive(false);
        loginPageObj.SetActive(true);
    }




}
