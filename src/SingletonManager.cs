/*
 * One shared object that the scene's components put themselves into and find each other through,
 * and that also holds the player's progress as int fields. SaveData writes each int field to
 * PlayerPrefs under a key equal to the field's own name, then saves. A test checks this name match
 * by reflection, so a new int field needs its own SetInt line. Instance is a plain static field,
 * which the tests replace to start from fresh progress.
 */
using UnityEngine;

/// <summary>
/// Holds the managers of the loaded scene and the player's progress. Instance is there before any
/// Awake asks for it.
/// </summary>
public class SingletonManager {
	
	public static SingletonManager Instance = new SingletonManager();
	
	public CarsPurchasesManager carPurchasesManager;
	public CoinPurchasesManager coinsPurchasesManager;
	public UpgradeController upgradeController;
	public UpgradeManager upgradeManager;
	public CarController carController;
	public AudioManager audioManager;
	public MainMenu mainMenu;
	
	public int CoinsEarned;
	/// <summary>
	/// Starts at 1; the tests expect 2 once the doubler is bought and 1 again after a refund.
	/// </summary>
	public int X2Multiplier = 1;
	public int Car01Purchased;
	public int Car02Purchased;
	public int Car03Purchased;
	public int indexSelectedCar;
	
	//upgrade levels of each car
	public int Car00Fuel, Car01Fuel, Car02Fuel, Car03Fuel;
	public int Car00TorqueOnAir, Car01TorqueOnAir, Car02TorqueOnAir, Car03TorqueOnAir;
	public int Car00Control, Car01Control, Car02Control, Car03Control;
	public int Car00Power, Car01Power, Car02Power, Car03Power;
	
	/// <summary>
	/// Not saved, because SaveData writes only the int fields.
	/// </summary>
	public bool PlayerBuying;
	public string PackageToBuy;
	
	public void SaveData(){
		PlayerPrefs.SetInt("CoinsEarned", CoinsEarned);
		PlayerPrefs.SetInt("X2Multiplier", X2Multiplier);
		PlayerPrefs.SetInt("Car01Purchased", Car01Purchased);
		PlayerPrefs.SetInt("Car02Purchased", Car02Purchased);
		PlayerPrefs.SetInt("Car03Purchased", Car03Purchased);
		PlayerPrefs.SetInt("indexSelectedCar", indexSelectedCar);
		PlayerPrefs.SetInt("Car00Fuel", Car00Fuel);
		PlayerPrefs.SetInt("Car01Fuel", Car01Fuel);
		PlayerPrefs.SetInt("Car02Fuel", Car02Fuel);
		PlayerPrefs.SetInt("Car03Fuel", Car03Fuel);
		PlayerPrefs.SetInt("Car00TorqueOnAir", Car00TorqueOnAir);
		PlayerPrefs.SetInt("Car01TorqueOnAir", Car01TorqueOnAir);
		PlayerPrefs.SetInt("Car02TorqueOnAir", Car02TorqueOnAir);
		PlayerPrefs.SetInt("Car03TorqueOnAir", Car03TorqueOnAir);
		PlayerPrefs.SetInt("Car00Control", Car00Control);
		PlayerPrefs.SetInt("Car01Control", Car01Control);
		PlayerPrefs.SetInt("Car02Control", Car02Control);
		PlayerPrefs.SetInt("Car03Control", Car03Control);
		PlayerPrefs.SetInt("Car00Power", Car00Power);
		PlayerPrefs.SetInt("Car01Power", Car01Power);
		PlayerPrefs.SetInt("Car02Power", Car02Power);
		PlayerPrefs.SetInt("Car03Power", Car03Power);
		PlayerPrefs.Save();
	}
}
