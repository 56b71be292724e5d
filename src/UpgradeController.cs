/*
 * Adds upgrade bonuses to the selected car's driving parameters and decides whether the player can
 * pay for the next upgrade level. ApplyUpgrade reads the selected car index and that car's
 * per-category levels from the shared SingletonManager. It uses each level as an index into
 * upgrades and adds the matching fields onto the registered carController. CalculatePrice,
 * isNextUpgradeNormal and CanUpgrade use a level as an index into prices, and the last
 * premiumCoinsUpgrade entries cannot be bought with earned coins. When coins fall short on a
 * mobile build, a coin package is picked and a store message is shown.
 */
using UnityEngine;

public class UpgradeController : MonoBehaviour {
	//upgrades for race cars
	public Upgrade[] upgrades;
	//prices for upgrade
	public int[] prices;
	
	/// <summary>
	/// Count of entries at the end of prices that the coin purchase path refuses; with 6 prices and
	/// a value of 2, levels 4 and 5 are rejected by CanUpgrade and reported as not normal.
	/// </summary>
	public int premiumCoinsUpgrade;
	
	// Use this for initialization
	void Start () {
		//let upgradeController know upgradeController
		SingletonManager.Instance.upgradeController = this;
		//not destroy on load
		DontDestroyOnLoad(gameObject);
	}
	
	/// <summary>
	/// Adds rather than sets, so each call stacks the bonuses onto carController's current values,
	/// and calling it twice on the same controller applies them twice. It needs carController
	/// registered and every level to be a valid index into upgrades. A selected index other than 0
	/// to 3 changes nothing.
	/// </summary>
	public void ApplyUpgrade(){
		if(SingletonManager.Instance.indexSelectedCar==0){//find selected car
			//note each upgrade has corresponding index in the car's current upgrades
			//apply upgrade to car's move parameter depends on upgrade
			SingletonManager.Instance.carController.maxFuel += upgrades[SingletonManager.Instance.Car00Fuel].maxFuel;//apply max fuel upgrade
			// The fuel level also drives both fuel timing values, so one fuel upgrade entry
			// changes three parameters at once.
			SingletonManager.Instance.carController.timeSubFuelIdle += upgrades[SingletonManager.Instance.Car00Fuel].TimeSubFuelIdle;
			SingletonManager.Instance.carController.timeSubFuelMoving += upgrades[SingletonManager.Instance.Car00Fuel].TimeSubFuelMoving;
			SingletonManager.Instance.carController.torqueOnAir += upgrades[SingletonManager.Instance.Car00TorqueOnAir].torqueOnAir;	//apply air speed upgrade
			SingletonManager.Instance.carController.suspension += upgrades[SingletonManager.Instance.Car00Control].suspension;		//apply suspension upgrade
			// The control level drives both suspension and center of mass; center of mass is
			// handed to ResetCenterOfMass instead of being added to a field here.
			SingletonManager.Instance.carController.ResetCenterOfMass(upgrades[SingletonManager.Instance.Car00Control].centerOfMassDisp);	//apply center of mass upgrade
			
			//apply max acceleration, decleration and breaking upgradewhich is a power upgrade 
			SingletonManager.Instance.carController.maxTorqueAccelerate += upgrades[SingletonManager.Instance.Car00Power].maxTorqueAccelerate;
			SingletonManager.Instance.carController.maxTorqueDecelerate += upgrades[SingletonManager.Instance.Car00Power].maxTorqueDecelerate;
			SingletonManager.Instance.carController.maxTorqueBreak += upgrades[SingletonManager.Instance.Car00Power].maxTorqueBreak;
		}  else if(SingletonManager.Instance.indexSelectedCar==1){
			SingletonManager.Instance.carController.maxFuel += upgrades[SingletonManager.Instance.Car01Fuel].maxFuel;
			SingletonManager.Instance.carController.timeSubFuelIdle += upgrades[SingletonManager.Instance.Car01Fuel].TimeSubFuelIdle;
			SingletonManager.Instance.carController.timeSubFuelMoving += upgrades[SingletonManager.Instance.Car01Fuel].TimeSubFuelMoving;
			SingletonManager.Instance.carController.torqueOnAir += upgrades[SingletonManager.Instance.Car01TorqueOnAir].torqueOnAir;
			SingletonManager.Instance.carController.suspension += upgrades[SingletonManager.Instance.Car01Control].suspension;
			SingletonManager.Instance.carController.ResetCenterOfMass(upgrades[SingletonManager.Instance.Car01Control].centerOfMassDisp);
			
			SingletonManager.Instance.carController.maxTorqueAccelerate += upgrades[SingletonManager.Instance.Car01Power].maxTorqueAccelerate;
			SingletonManager.Instance.carController.maxTorqueDecelerate += upgrades[SingletonManager.Instance.Car01Power].maxTorqueDecelerate;
			SingletonManager.Instance.carController.maxTorqueBreak += upgrades[SingletonManager.Instance.Car01Power].maxTorqueBreak;
		}else if(SingletonManager.Instance.indexSelectedCar==2){
			SingletonManager.Instance.carController.maxFuel += upgrades[SingletonManager.Instance.Car02Fuel].maxFuel;
			SingletonManager.Instance.carController.timeSubFuelIdle += upgrades[SingletonManager.Instance.Car02Fuel].TimeSubFuelIdle;
			SingletonManager.Instance.carController.timeSubFuelMoving += upgrades[SingletonManager.Instance.Car02Fuel].TimeSubFuelMoving;
			SingletonManager.Instance.carController.torqueOnAir += upgrades[SingletonManager.Instance.Car02TorqueOnAir].torqueOnAir;
			SingletonManager.Instance.carController.suspension += upgrades[SingletonManager.Instance.Car02Control].suspension;
			SingletonManager.Instance.carController.ResetCenterOfMass(upgrades[SingletonManager.Instance.Car02Control].centerOfMassDisp);
			
			SingletonManager.Instance.carController.maxTorqueAccelerate += upgrades[SingletonManager.Instance.Car02Power].maxTorqueAccelerate;
			SingletonManager.Instance.carController.maxTorqueDecelerate += upgrades[SingletonManager.Instance.Car02Power].maxTorqueDecelerate;
			SingletonManager.Instance.carController.maxTorqueBreak += upgrades[SingletonManager.Instance.Car02Power].maxTorqueBreak;
		}else if(SingletonManager.Instance.indexSelectedCar==3){
			SingletonManager.Instance.carController.maxFuel += upgrades[SingletonManager.Instance.Car03Fuel].maxFuel;
			SingletonManager.Instance.carController.timeSubFuelIdle += upgrades[SingletonManager.Instance.Car03Fuel].TimeSubFuelIdle;
			SingletonManager.Instance.carController.timeSubFuelMoving += upgrades[SingletonManager.Instance.Car03Fuel].TimeSubFuelMoving;
			SingletonManager.Instance.carController.torqueOnAir += upgrades[SingletonManager.Instance.Car03TorqueOnAir].torqueOnAir;
			SingletonManager.Instance.carController.suspension += upgrades[SingletonManager.Instance.Car03Control].suspension;
			SingletonManager.Instance.carController.ResetCenterOfMass(upgrades[SingletonManager.Instance.Car03Control].centerOfMassDisp);
			
			SingletonManager.Instance.carController.maxTorqueAccelerate += upgrades[SingletonManager.Instance.Car03Power].maxTorqueAccelerate;
			SingletonManager.Instance.carController.maxTorqueDecelerate += upgrades[SingletonManager.Instance.Car03Power].maxTorqueDecelerate;
			SingletonManager.Instance.carController.maxTorqueBreak += upgrades[SingletonManager.Instance.Car03Power].maxTorqueBreak;
		}
	}
	
	/// <summary>
	/// Levels at or beyond the end of prices give a price of 0 instead of throwing; a negative
	/// level still indexes out of range.
	/// </summary>
	public int CalculatePrice(int carUpgrade){
		int price=0;
		if(carUpgrade<prices.Length){
			price = prices[carUpgrade];	//according to selected upgrade payment to get this upgrade
		}
		return price;
	}
	
	public bool isNextUpgradeNormal(int carUpgrade){
		// With 5 prices and premiumCoinsUpgrade 1, levels 0 to 3 are normal and level 4 is not.
		if(carUpgrade< prices.Length-premiumCoinsUpgrade){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// On success this also deducts the price from CoinsEarned, so it completes the payment rather
	/// than only checking it, and calling it twice for one upgrade charges twice. Premium levels
	/// return false without deducting anything or prompting.
	/// </summary>
	public bool CanUpgrade(int carUpgrade){
		int price=0;
		
		//calculatePrice for selected upgrade
		price = CalculatePrice(carUpgrade);
		if (carUpgrade< prices.Length-premiumCoinsUpgrade){
			if(SingletonManager.Instance.CoinsEarned >= price){
				SingletonManager.Instance.CoinsEarned -= price;
				return true;	//return true if coins earned is enough
			}else{
				// The coin package prompt runs only on iOS or Android builds; elsewhere a
				// shortfall just returns false.
				if(AppEventHandler.isiOSorAndroid){
					AskForCoinsPackage(price);
				}
				return false;
			}
		}else {
			return false;
		}
	}
	
	private void AskForCoinsPackage(int price){
		// Shortfall shown to the player, for example a price of 500 with 320 coins gives 180.
		int coinsShort = price - SingletonManager.Instance.CoinsEarned;
		
		//to find which coins package can be shown
		for(int i=0;i<SingletonManager.Instance.coinsPurchasesManager.coins.Length;i++){
			if(SingletonManager.Instance.CoinsEarned+SingletonManager.Instance.coinsPurchasesManager.coins[i].numItems>=price){
				SingletonManager.Instance.PackageToBuy = CoinPurchasesManager.itemNames[i];
				// Both branches show the same message; the only difference is loading the store
				// first when it is not yet loaded.
				if(LabCave.Bridge.IsStoreLoaded){
					LabCave.Bridge.showMessage("Not enough coins!","You need "+coinsShort+" more coins.");
					break;
				}else{
					LabCave.Bridge.loadStore();
					LabCave.Bridge.showMessage("Not enough coins!","You need "+coinsShort+" more coins.");
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Buys the package chosen by AskForCoinsPackage only when result is true, setting PlayerBuying
	/// before the purchase call starts.
	/// </summary>
	private void OnBuyMoreCoinsDialogComplete(bool result){
		if (result){
			SingletonManager.Instance.PlayerBuying=true;
			LabCave.Bridge.buyProduct(SingletonManager.Instance.PackageToBuy);
		}
	}
}
