/*
 * Runs front-end checks for the sign-up, sign-in and password-reset forms and prints one message
 * into a shared label. When the input passes, it hands off to the matching RegisterData method,
 * which validates again with its own fields. When CheckInter reports no connection, every click
 * returns silently without a message. instance is set in Start, so it is null before this object's
 * first frame.
 */
using UnityEngine;

public class Validation : MonoBehaviour {
	public static Validation instance;
	public UnityEngine.UI.Text validation_txt;
	public UnityEngine.UI.InputField signup_usenameField;
	public UnityEngine.UI.InputField signup_passField;
	public UnityEngine.UI.InputField signup_emailField;
	public UnityEngine.UI.InputField signup_fnameField;
	public UnityEngine.UI.InputField signup_lnameField;
	public UnityEngine.UI.InputField signup_mobileField;
	public UnityEngine.UI.InputField signup_yearField;
	public UnityEngine.UI.InputField signup_monthField;
	public UnityEngine.UI.InputField signup_dateField;
	public UnityEngine.UI.InputField signin_usenameField;
	public UnityEngine.UI.InputField signin_passField;
	public UnityEngine.UI.InputField forgot_emailField;
	

	// Use this for initialization
	void Start () {
		instance = this;
	}
	
	#region Sign Up events
	
	
	/// <summary>
	/// Only username, password and email are checked here, in that order, and only the first empty
	/// one is reported. RegisterData.RegisterClick then checks its own five fields and its own
	/// email pattern, so an address must pass both.
	/// </summary>
	public void RegisterClick()
	{
		if(CheckInter.instance.internetAvailabelStatus == false)
		{
			return;
		}
		
		if(signup_usenameField.text != string.Empty && signup_passField.text != string.Empty && signup_emailField.text != string.Empty)
		{
			
			
			if(EmailValidation(signup_emailField.text))
			{
				PrintValidationMessage(string.Empty);
				RegisterData._instance.RegisterClick();
			}
			else
			{
				PrintValidationMessage("please enter valid email address");
			}						
		
		}
		else if(signup_usenameField.text == string.Empty)
		{
			PrintValidationMessage("Please enter username");
		}
		else if(signup_passField.text == string.Empty)
		{
			PrintValidationMessage("Please enter your password");
		}
		else if(signup_emailField.text == string.Empty)
		{
			PrintValidationMessage("Please enter an email");
		}
	}
	public void PrintValidationMessage(string msg)
	{
		validation_txt.text = msg;
	}
   bool EmailValidation (string email)
  {
    return System.Text.RegularExpressions.Regex.IsMatch(email, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
  }
  
  
	#endregion
	
	#region Sign In Events
	public void SignInClick()
	{
		if(CheckInter.instance.internetAvailabelStatus == false)
		{
			return;
		}
		
		if(signin_usenameField.text != string.Empty  && signin_passField.text != string.Empty)
		{
			PrintValidationMessage(string.Empty);
			// Hands off to RegisterData.LoginClick, which reads its own loginField inputs, repeats
			// the connectivity and empty-field checks and stores the credentials.
			RegisterData._instance.LoginClick();
		}
		else if(signin_usenameField.text == string.Empty)
		{
			PrintValidationMessage("Please enter username");
		}
		else if(signin_passField.text == string.Empty)
		{
			PrintValidationMessage("Please enter password");
		}
	}
	#endregion
	
	#region forgot 
	public void ForgotSendClick()
	{
		if(CheckInter.instance.internetAvailabelStatus == false)
		{
			return;
		}
		
		if(forgot_emailField.text != string.Empty)
		{
			
			
			if(EmailValidation(forgot_emailField.text))
			{
				PrintValidationMessage(string.Empty);
				RegisterData._instance.ForgotPwdClick();
			}
			else
			{
				PrintValidationMessage("please enter valid email address");
			}						
		
		}
		else if(forgot_emailField.text == string.Empty)
		{
			PrintValidationMessage("Please enter email");
		}
	}
	#endregion
	
	#region clear data on click back
	/// <summary>
	/// Clears only the three sign-up fields checked above; the name, mobile and date fields keep
	/// their text.
	/// </summary>
	public void ResetSignUp()
	{
		signup_usenameField.text = string.Empty;
		signup_passField.text = string.Empty;
		signup_emailField.text = string.Empty;
	}
	public void ResetLogin()
	{
		signin_usenameField.text = string.Empty;
		signin_passField.text = string.Empty;
	}
	public void ResetForgot()
	{
		forgot_emailField.text = string.Empty;
	}
	public void ResetValidation()
	{
		PrintValidationMessage(string.Empty);
	}
	#endregion
}
