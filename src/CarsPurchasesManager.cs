/*
 * Unlocks the three extra cars, which are stored as the flags Car01Purchased to Car03Purchased in
 * the shared SingletonManager. Index 1, 2 and 3 select one car and -1 selects all three. On iOS
 * and Android, TryToPurchase only starts a store request through LabCave.Bridge. On other
 * platforms it calls PurchaseCar at once, which sets the flags, saves and updates the main menu.
 * RefundCar clears the same flags and saves.
 */
using UnityEngine;

public class CarsPurchasesManager : MonoBehaviour {

	public AudioClip purchaseSound;
	
	void Start () {
		
		SingletonManager.Instance.carPurchasesManager = this;	
		
	}
	
	/// <summary>
	/// Index 1 to 3 returns the store's localized price for that car's product. Any other index,
	/// including -1, returns the literal "Buy".
	/// </summary>
	public string GetPrice(int indexCar){
		switch(indexCar){
		case 1:
			return LabCave.Bridge.getProductLocalizedPrice("com.om.hill.bike.free.secondcar");
		case 2:
			return LabCave.Bridge.getProductLocalizedPrice("com.om.hill.bike.free.thirdcar");
		case 3:
			return LabCave.Bridge.getProductLocalizedPrice("com.om.hill.bike.free.fourthcar");
		default:
			return "Buy";
		}
	}
	
	// Returns TRUE if can purchase car, returns FALSE if purchase has to be handled by billing system on mobile devices	
	public bool TryToPurchase(int indexCar){
		if(AppEventHandler.isiOSorAndroid){
			// PlayerBuying is set before the store request for every index, even one that matches
			// no case below.
			SingletonManager.Instance.PlayerBuying = true;
			switch(indexCar){
			case -1:
				LabCave.Bridge.buyProduct("com.om.hill.bike.free.unlockall");
				break;
			case 1:
				LabCave.Bridge.buyProduct("com.om.hill.bike.free.secondcar");
				break;
			case 2:
				LabCave.Bridge.buyProduct("com.om.hill.bike.free.thirdcar");
				break;
			case 3:
				LabCave.Bridge.buyProduct("com.om.hill.bike.free.fourthcar");
				break;
				
			}
			// On mobile the result is false for every index. An index with no case sends no
			// request but still returns false.
			return false;
		}
		else{
			PurchaseCar(indexCar);
			return true;
		}
	}
	
	public void PurchaseCar(int indexCar){
		Debug.Log("Purchase car: " + indexCar);
		switch(indexCar){
		case -1:
			// For an index with no case, no flag changes, but the sound, the save and the
			// disabling of the unlock-all button still happen.
			SingletonManager.Instance.Car01Purchased = 1;
			SingletonManager.Instance.Car02Purchased = 1;
			SingletonManager.Instance.Car03Purchased = 1;
			break;
		case 1:
			SingletonManager.Instance.Car01Purchased = 1;
			break;
		case 2:
			SingletonManager.Instance.Car02Purchased = 1;
			break;
		case 3:
			SingletonManager.Instance.Car03Purchased = 1;
			break;
		}
		PlayPurchaseSound();
		SingletonManager.Instance.SaveData();
		SingletonManager.Instance.mainMenu.DisableUnlockAllButton();
	}
	
	public void RefundCar(int indexCar){
		Debug.Log("Refund car: " + indexCar);
		switch(indexCar){
		case -1:
			SingletonManager.Instance.Car01Purchased = 0;
			SingletonManager.Instance.Car02Purchased = 0;
			SingletonManager.Instance.Car03Purchased = 0;
			break;
		case 1:
			SingletonManager.Instance.Car01Purchased = 0;
			break;
		case 2:
			SingletonManager.Instance.Car02Purchased = 0;
			break;
		case 3:
			SingletonManager.Instance.Car03Purchased = 0;
			break;
		}
		// A refund saves but plays no sound and leaves the unlock-all button as it is.
		SingletonManager.Instance.SaveData();
	}
	
	private void PlayPurchaseSound(){
		// Playback is skipped when the scene already has a GameObject named "Audio: " followed by
		// the clip's name.
		if(!GameObject.Find("Audio: " + purchaseSound.name)){
			SingletonManager.Instance.audioManager.Play(purchaseSound, Vector3.zero, false);
		}
	}
}
