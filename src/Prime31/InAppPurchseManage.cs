/*
 * Initialises the store plugin and sells three coin packs plus an ad-removal item, each behind the
 * shared connectivity flag. On first use per launch, a coin-pack button shows the login panel to a
 * player who is not logged in and remembers which pack was chosen. YesToProceed then replays that
 * pack, which now goes straight to purchase. A successful pack purchase adds the coins locally and
 * reports the same amount to the web service.
 */
using UnityEngine;

namespace Prime31
{
	public class InAppPurchseManage : MonoBehaviour
	{
		
		public string key = "your public key from the Android developer portal here";
		public GameObject restoreSuccessPopUp;
		/// <summary>
		/// Pack chosen on the last coin button press (1–3); it stays 0 until one is pressed, in
		/// which case YesToProceed does nothing.
		/// </summary>
		private int BuyPackIndex = 0;
		
		
		void Start()
		{
			// Resetting this on every start lets the login prompt appear once per launch.
			PlayerPrefs.SetInt("GamePlayLoginMessage",0);
			IAP.init(key);
			
			
			#region init with dictionary
			var consumables = new string[] {"com.jacktheminer.starterpack", "com.jacktheminer.reactivepack", "com.jacktheminer.wowpack","com.jacktheminer.removeads"};
			// The same four product IDs are passed as both the consumable and the non-consumable
			// list.
			var nonConsumables = new string[] {"com.jacktheminer.starterpack", "com.jacktheminer.reactivepack", "com.jacktheminer.wowpack","com.jacktheminer.removeads"};
			IAP.requestProductData( nonConsumables, consumables, productList =>
			{
                Utils.logObject( productList );
			});
			#endregion
		}
		
		
		public void BuyPack1()
		{

			if( !CheckInter.instance.internetAvailabelStatus)
			{
				RegisterData._instance.noInternetPopUp.SetActive(true);
				return;
			}
			BuyPackIndex = 1;
			// Trace for a fresh launch without login: the first press opens the login panel and
			// sets the flag to 1 without buying. A second press, or YesToProceed, skips this
			// branch and starts the purchase.
			if(PlayerLoginData.isLogin == false && PlayerPrefs.GetInt("GamePlayLoginMessage") == 0)
			{
				GuiManage.instance.loginAndRegisterObj.SetActive(true);
				PlayerPrefs.SetInt("GamePlayLoginMessage",1);
			}
			else
			{
			string product = "com.jacktheminer.starterpack";
		
			#region purchase consumables and non-consumables
			
				IAP.purchaseConsumableProduct( product, ( didSucceed, error ) =>
				{
					if( didSucceed )
					{
						// Coins are added on screen and sent to the server with 2 as the second
						// argument; on failure only the error is logged.
						GuiManage.instance.AddMoney(25000);
						WebServiceManagement._instance.AddCoin(25000,2);
					}
					if( !didSucceed )
						Debug.Log( "purchase error: " + error );
	
            	});
			
			
        
			#endregion
			}
		}
		
		public void BuyPack2()
		{
			if( !CheckInter.instance.internetAvailabelStatus)
			{
				RegisterData._instance.noInternetPopUp.SetActive(true);
				return;
			}
			BuyPackIndex = 2;
			if(PlayerLoginData.isLogin == false && PlayerPrefs.GetInt("GamePlayLoginMessage") == 0)
			{
				GuiManage.instance.loginAndRegisterObj.SetActive(true);
				
				PlayerPrefs.SetInt("GamePlayLoginMessage",1);
			}
			else
			{
			string product = "com.jacktheminer.reactivepack";
			#region purchase consumables and non-consumables
			
				IAP.purchaseConsumableProduct( product, ( didSucceed, error ) =>
				{
					if( didSucceed )
					{
						GuiManage.instance.AddMoney(125000);
						WebServiceManagement._instance.AddCoin(125000,2);
					}
					if( !didSucceed )
						Debug.Log( "purchase error: " + error );
	
            	});
			
			
        
			#endregion
			}
		}
		
		public void BuyPack3()
		{
			
			if( !CheckInter.instance.internetAvailabelStatus)
			{
				RegisterData._instance.noInternetPopUp.SetActive(true);
				return;
			}
			BuyPackIndex = 3;
			if(PlayerLoginData.isLogin == false && PlayerPrefs.GetInt("GamePlayLoginMessage") == 0)
			{
				GuiManage.instance.loginAndRegisterObj.SetActive(true);
				
				PlayerPrefs.SetInt("GamePlayLoginMessage",1);
			}
			else
			{
			string product = "com.jacktheminer.wowpack";
			#region purchase consumables and non-consumables
			
				IAP.purchaseConsumableProduct( product, ( didSucceed, error ) =>
				{
					if( didSucceed )
					{
						GuiManage.instance.AddMoney(225000);
						WebServiceManagement._instance.AddCoin(225000,2);
					}
					if( !didSucceed )
						Debug.Log( "purchase error: " + error );
	
            	});
			
			
        
			#endregion
			}
		}
		
		/// <summary>
		/// Buys the ad-removal item as a non-consumable and, on success, stores RemoveAds = 1 in
		/// PlayerPrefs; no login prompt is shown here.
		/// </summary>
		public void RemoveAds()
		{
			
			if( !CheckInter.instance.internetAvailabelStatus)
			{
				RegisterData._instance.noInternetPopUp.SetActive(true);
				return;
			}
			
			string product = "com.jacktheminer.removeads";
			#region purchase consumables and non-consumables
			
				IAP.purchaseNonconsumableProduct( product, ( didSucceed, error ) =>
				{
					if( didSucceed )
					{
						PlayerPrefs.SetInt("RemoveAds",1);
					}
					if( !didSucceed )
						Debug.Log( "purchase error: " + error );
	
            	});
			
			
        
			#endregion
		}
		
		//RESTORE TRANSACTION FOR NON CONSUMABLE ITEM
		public void RestoreTransaction()
		{
			if( !CheckInter.instance.internetAvailabelStatus)
			{
				RegisterData._instance.noInternetPopUp.SetActive(true);
				return;
			}
			
			// The success popup is shown right after the request is sent, without waiting for the
			// callback.
			RemoveAds();
			restoreSuccessPopUp.SetActive(true);
		}
		
		
		public void YesToProceed()
		{
			
			
			switch(BuyPackIndex)
			{
				case 1:
					BuyPack1();
					break;
				case 2:
					BuyPack2();
				break;
				case 3:
				BuyPack3();
				break;
				
			}
		}
	
	}
}
