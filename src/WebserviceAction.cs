/// <summary>
/// Names five web service actions, from Registeration to DeductManageCoins.
/// </summary>
public enum WebserviceAction
{
    Registeration, Login, ForgotPassword, AddManageCoins, DeductManageCoins
}
