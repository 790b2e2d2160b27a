/*
 * Pays out rare gems. GemPopUpShow maps a mineral type to a row of GemData, credits that price
 * through GuiManage.AddMoney and advances mission 16 by one. It then asks GeneralMessagePopUp to
 * show the gem's text and price for seven seconds. GemData holds parallel static arrays that share
 * one index per gem, so any edit must keep their order and length in step.
 */
using UnityEngine;


public class GemManage : MonoBehaviour
{
    public static GemManage instance;

    private void Awake()
    {
        instance = this;
    }


    /// <summary>
    /// Mine indices Poudretteite to Painite map to gem entries 0 to 4 in GemData. Any other index
    /// does nothing, so entry 5 is never paid here.
    /// </summary>
    public void GemPopUpShow(int mineIndex)
    {
        string gemTitle = "RARE GEMS";
        string messag = string.Empty, priceText=string.Empty;
        // Each case differs only in the GemData row it reads.
        switch (mineIndex)
        {
            case (int)Minerals.mineralType.Poudretteite:

                
                messag = GemData.gemDetail[0];
                // For example, Jadeite reads row 3 and shows "$2000".
                priceText = "$" + GemData.gemPrice[0];
                // Money and mission progress are applied before the popup call. That popup is
                // skipped while another gem popup is open, so a gem found during those seven
                // seconds still pays but shows no message.
                GuiManage.instance.AddMoney(GemData.gemPrice[0]);
                MissionManage.instance.UpdateMission(16, 1);
                GeneralMessagePopUp._instance.GemPopUpShow(messag, gemTitle,priceText, 7f);
                break;

            case (int)Minerals.mineralType.Tanzanite:

                messag = GemData.gemDetail[1];
                priceText = "$" + GemData.gemPrice[1];
               
                GuiManage.instance.AddMoney(GemData.gemPrice[1]);
                MissionManage.instance.UpdateMission(16, 1);
                GeneralMessagePopUp._instance.GemPopUpShow(messag, gemTitle, priceText,7f);
                break;
            case (int)Minerals.mineralType.RedBeryl:

                messag = GemData.gemDetail[2];
                priceText = "$" + GemData.gemPrice[2];
                GuiManage.instance.AddMoney(GemData.gemPrice[2]);
                MissionManage.instance.UpdateMission(16, 1);
                GeneralMessagePopUp._instance.GemPopUpShow(messag, gemTitle, priceText,7f);
                break;
            case (int)Minerals.mineralType.Jadeite:

                messag = GemData.gemDetail[3];
                priceText = "$" + GemData.gemPrice[3];
                GuiManage.instance.AddMoney(GemData.gemPrice[3]);
                MissionManage.instance.UpdateMission(16, 1);
                GeneralMessagePopUp._instance.GemPopUpShow(messag,gemTitle, priceText,7f);
                break;
            case (int)Minerals.mineralType.Painite:
                messag = GemData.gemDetail[4];
                priceText = "$" + GemData.gemPrice[4];
                GuiManage.instance.AddMoney(GemData.gemPrice[4]);
                MissionManage.instance.UpdateMission(16, 1);
                GeneralMessagePopUp._instance.GemPopUpShow(messag, gemTitle, priceText,7f); 
                break;
            
        }
    }
}


public static class GemData
{

    /// <summary>
    /// gemType lists the same order as the other two arrays, but GemManage does not read it.
    /// </summary>
    public static string[] gemType = { "Poudretteite", "Tanzanite", "RedBeryl", "Jadeite", "Painite", "Osmium"};
    public static string[] gemDetail = {"You Found a RARE GEM MatePoudretteite! These beauties are instant credits, so look for more.",
                                       "You Found a RARE GEM Tanzanite! These beauties are instant credits, so look for more.",
                                       "You Found a RARE GEM Red Beryl! These beauties are instant credits, so look for more.",
                                       "You Found a RARE GEM Jadeite! These beauties are instant credits, so look for more.",
                                       "You Found a RARE GEM MinerPainite! These beauties are instant credits, so look for more.",
                                       "You Found a RARE GEM Osmium! These beauties are instant credits, so look for more."};
    public static int[] gemPrice = { 1000, 1200, 1500, 2000, 2300,2500 };
}
