/*
 * Handles coin packs, the coin-doubling multiplier and free coin grants. It also keeps the coin
 * store's price labels up to date. Each Buy method starts a store purchase through LabCave.Bridge
 * on iOS and Android, or on other platforms calls the matching Purchase method directly. Each
 * Purchase or Grant method changes the shared SingletonManager state, saves it and plays a sound.
 * Coin grants then send "SetCoins" to GUISceneController so it can redraw the coin count.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinPurchasesManager : MonoBehaviour {
	
	public ItemPurchase[] coins;
	public ItemPurchase X2;
	public int freeCoins;
	public int socialCoins = 200;
	public AudioClip purchaseSound;
	public GameObject GUISceneController;
	/// <summary>
	/// This array runs in parallel with coins: SetPrices labels coins[i] with the price of
	/// itemNames[i].
	/// </summary>
	public static string[] itemNames = new string[3] {"com.om.hill.bike.free.stackofcoins",
										"com.om.hill.bike.free.pileofcoins",
										"com.om.hill.bike.free.vaultofcoins"};

	// Use this for initialization
	void Awake () {
		Debug.Log("CoinPurchasesManager Awake()");
		// Registering here in Awake makes the manager reachable before other objects run their
		// Start. Start registers it again and then fills the price labels.
		SingletonManager.Instance.coinsPurchasesManager = this;	
	
	}

	void Start () {
		Debug.Log("CoinPurchasesManager Start()");
		SingletonManager.Instance.coinsPurchasesManager = this;	
		SetPrices();
	}

	public void SetPrices(){
		if(AppEventHandler.isiOSorAndroid){
			
			// If the store is not loaded or not connected, every label shows "BUY" and loadStore
			// is called. Localized prices then appear only on a later SetPrices call.
			if(LabCave.Bridge.IsStoreLoaded && LabCave.Bridge.IsConnected){
				for(int i=0; i<coins.Length; i++){
					coins[i].priceLabel.text = LabCave.Bridge.getProductLocalizedPrice(itemNames[i]);
					coins[i].numItemsLabel.text = coins[i].numItems.ToString();
				}
			}
			else{
				for(int i=0; i<coins.Length; i++){
					coins[i].priceLabel.text = "BUY";
					coins[i].numItemsLabel.text = coins[i].numItems.ToString();
				}
				LabCave.Bridge.loadStore();
			}
			
			
		}
		else{
			//WP Purchase
			for(int i=0; i<coins.Length; i++){
				// Off mobile, each label shows the configured price followed by a euro sign.
				coins[i].priceLabel.text = coins[i].price.ToString() + "€";
				coins[i].numItemsLabel.text = coins[i].numItems.ToString();
			}
		}
	}
	
	public void BuyX2Coins(){
		if(AppEventHandler.isiOSorAndroid){
			SingletonManager.Instance.PlayerBuying = true;
			LabCave.Bridge.buyProduct("com.om.hill.bike.free.doublecoins");
		}
		else{
			//WP Purchase
			PurchaseX2Coins();	
		}	
	}
	
	public void PurchaseX2Coins(){
		// The multiplier only moves from 1 to 2. Any other value is left as it is, though the save
		// and the sound still happen.
		if(SingletonManager.Instance.X2Multiplier == 1){
			SingletonManager.Instance.X2Multiplier++;
		}
		SingletonManager.Instance.SaveData();
		PlayPurchaseSound();
		// The X2 button is greyed out and marked "DONE!" only when an upgradeManager is
		// registered. RefundX2Coins does not undo this.
		if(SingletonManager.Instance.upgradeManager){
			SingletonManager.Instance.upgradeManager.x2_Button.enabled = false;
			SingletonManager.Instance.upgradeManager.x2_Button.defaultColor = Color.grey;
			SingletonManager.Instance.upgradeManager.x2_Price.text = "DONE!";
		}
	}
	
	public void RefundX2Coins(){
		// A refund resets the multiplier to 1 whatever its value was.
		SingletonManager.Instance.X2Multiplier = 1;
		SingletonManager.Instance.SaveData();
	}
	
	
	public void PurchaseFreeCoins(){
		if(AppEventHandler.isiOSorAndroid){
			// On mobile, no coins are granted here; this only shows an incentivized ad with the
			// placement "free-coins".
			LabCave.Bridge.showHZIncentivizedAd("free-coins");
		}
		else{
			//WP Purchase
			GrantFreeCoins();
		}	
	}
	
	public void GrantFreeCoins(){
		SingletonManager.Instance.CoinsEarned += freeCoins;
		SingletonManager.Instance.SaveData();
		PlayPurchaseSound();
		// SendMessage calls a method named SetCoins on GUISceneController's components, so
		// GUISceneController must be assigned.
		GUISceneController.SendMessage("SetCoins");
	}
	
	public void GrantSocialCoins(){
		Debug.Log( ":::::" + Time.time + ":" + SingletonManager.Instance + " GUISC: " + GUISceneController);
		SingletonManager.Instance.CoinsEarned += socialCoins;
		SingletonManager.Instance.SaveData();
		PlayPurchaseSound();
		GUISceneController.SendMessage("SetCoins");
	}
	
	public void BuyFirstPackCoins(){
		if(AppEventHandler.isiOSorAndroid){
			SingletonManager.Instance.PlayerBuying = true;
			LabCave.Bridge.buyProduct("com.om.hill.bike.free.stackofcoins");
		}
		else{
			//WP Purchase
			PurchaseFirstPackCoins();	
		}	
	}
	
	public void PurchaseFirstPackCoins(){
		// Pack sizes come from coins[0], coins[1] and coins[2], the same entries that SetPrices
		// labels.
		SingletonManager.Instance.CoinsEarned += coins[0].numItems;
		SingletonManager.Instance.SaveData();
		PlayPurchaseSound();
		GUISceneController.SendMessage("SetCoins");
	}
	
	
	public void BuySecondPackCoins(){
		if(AppEventHandler.isiOSorAndroid){
			SingletonManager.Instance.PlayerBuying = true;
			LabCave.Bridge.buyProduct("com.om.hill.bike.free.pileofcoins");
		}
		else{
			//WP Purchase
			PurchaseSecondPackCoins();	
		}	
	}
	
	public void PurchaseSecondPackCoins(){
		SingletonManager.Instance.CoinsEarned += coins[1].numItems;
		SingletonManager.Instance.SaveData();
		PlayPurchaseSound();
		GUISceneController.SendMessage("SetCoins");
	}
	
	
	public void BuyThirdPackCoins(){
		if(AppEventHandler.isiOSorAndroid){
			SingletonManager.Instance.PlayerBuying = true;
			LabCave.Bridge.buyProduct("com.om.hill.bike.free.vaultofcoins");
		}
		else{
			//WP Purchase
			PurchaseThirdPackCoins();	
		}	
	}
	
	public void PurchaseThirdPackCoins(){
		SingletonManager.Instance.CoinsEarned += coins[2].numItems;
		SingletonManager.Instance.SaveData();
		PlayPurchaseSound();
		GUISceneController.SendMessage("SetCoins");
	}
	
	private void PlayPurchaseSound(){
		// Unlike the car manager, this plays the clip even when a copy may already be playing.
		SingletonManager.Instance.audioManager.Play(purchaseSound, Vector3.zero, false);
	}
}
