/*
 * Builds every object the game's scripts expect and fills in their fields by hand. The order is:
 * the coin label's object, the menu with all its managers, the showroom car, the floating model,
 * and the race car. Each AddComponent runs Awake at once, while Start waits for the first frame.
 * The four upgrade levels scale one base table by 0.5, 1, 2 and 4, and each of the three coin
 * packs gets its price, its count and two fresh labels.
 */
using UnityEngine;

/// <summary>
/// The scene that Unity would load, built on the stand-ins with the values an inspector would hold.
/// </summary>
public class Scene
{
	/// <summary>
	/// The menu carries the purchase, upgrade, audio and main-menu managers; Program and the tests
	/// reach them through GetComponent on this object.
	/// </summary>
	public GameObject menu;
	public GameObject guiScene;
	public GameObject showroomCar;
	public GameObject model;
	public GameObject raceCar;

	public static Scene Build()
	{
		Scene scene = new Scene();
		// One clip is shared by car and coin purchases. AudioManager destroys each played copy
		// after the clip's 1.5 s length.
		AudioClip purchaseSound = new AudioClip { name = "Purchase", length = 1.5f };

		scene.guiScene = new GameObject("GUISceneController");
		scene.guiScene.AddComponent<GUISceneController>().coinsLabel = Label("Coins");

		scene.menu = new GameObject("Menu");
		scene.menu.AddComponent<AudioManager>();
		scene.menu.AddComponent<CarsPurchasesManager>().purchaseSound = purchaseSound;
		CoinPurchasesManager coins = scene.menu.AddComponent<CoinPurchasesManager>();
		coins.coins = new ItemPurchase[] { Pack(0.99f, 500), Pack(2.99f, 2000), Pack(4.99f, 5000) };
		coins.freeCoins = 50;
		coins.purchaseSound = purchaseSound;
		// Holds the GUI object itself, whose GUISceneController copies CoinsEarned into the coin
		// label.
		coins.GUISceneController = scene.guiScene;
		UpgradeController upgrades = scene.menu.AddComponent<UpgradeController>();
		upgrades.upgrades = new Upgrade[] { Level(0.5f), Level(1), Level(2), Level(4) };
		// Coin price of each level, index by index alongside the upgrades above; the tests expect
		// a level past index 3 to cost 0.
		upgrades.prices = new int[] { 100, 300, 800, 2500 };
		upgrades.premiumCoinsUpgrade = 1;
		UpgradeManager upgradeManager = scene.menu.AddComponent<UpgradeManager>();
		// A bare button on its own object; it starts enabled, since Behaviour defaults enabled to
		// true.
		upgradeManager.x2_Button = new GameObject("X2 button").AddComponent<UIButton>();
		upgradeManager.x2_Price = Label("X2 price");
		// The price shown until the doubler is bought; the tests expect it to read DONE!
		// afterwards.
		upgradeManager.x2_Price.text = "1.99€";
		scene.menu.AddComponent<MainMenu>().unlockAllButton = new GameObject("Unlock all button").AddComponent<UIButton>();

		scene.showroomCar = new GameObject("Showroom car");
		RandomRotation randomRotation = scene.showroomCar.AddComponent<RandomRotation>();
		randomRotation.frontWheels = new Transform[] { new GameObject("Front wheel L").transform, new GameObject("Front wheel R").transform };
		randomRotation.rearWheels = new Transform[] { new GameObject("Rear wheel L").transform, new GameObject("Rear wheel R").transform };
		randomRotation.wheelSmokeLeft = new GameObject("Smoke L").AddComponent<ParticleSystem>();
		randomRotation.wheelSmokeRight = new GameObject("Smoke R").AddComponent<ParticleSystem>();

		scene.model = new GameObject("Model");
		scene.model.transform.position = new Vector3(0, 2, 0);
		scene.model.AddComponent<OscillateInAxis>();
		scene.model.AddComponent<OscillateInPosition>();

		scene.raceCar = new GameObject("Race car");
		// Adding CarController first adds the Rigidbody its RequireComponent asks for, so
		// GetComponent<Rigidbody> below finds one.
		CarController car = scene.raceCar.AddComponent<CarController>();
		car.maxFuel = 100;
		car.timeSubFuelIdle = 5;
		car.timeSubFuelMoving = 2;
		car.torqueOnAir = 50;
		car.suspension = 1;
		car.maxTorqueAccelerate = 400;
		car.maxTorqueDecelerate = 200;
		car.maxTorqueBreak = 300;
		// Set before the first frame, so CarController's Start records (0, -0.5, 0.2) as the
		// original centre of mass.
		scene.raceCar.GetComponent<Rigidbody>().centerOfMass = new Vector3(0, -0.5f, 0.2f);
		scene.raceCar.AddComponent<AnimatorController>();
		return scene;
	}

	private static UILabel Label(string name)
	{
		return new GameObject(name).AddComponent<UILabel>();
	}

	private static Upgrade Level(float size)
	{
		// Every field grows linearly with size. At size 2, for example, maxFuel is 20,
		// maxTorqueBreak is 30 and the centre of mass drops by 0.25.
		return new Upgrade { maxFuel = 10 * size, TimeSubFuelIdle = 0.5f * size, TimeSubFuelMoving = 0.25f * size, torqueOnAir = 5 * size, suspension = 0.125f * size,
			centerOfMassDisp = new Vector3(0, -0.125f * size, 0), maxTorqueAccelerate = 20 * size, maxTorqueDecelerate = 10 * size, maxTorqueBreak = 15 * size };
	}

	private static ItemPurchase Pack(float price, int numItems)
	{
		// Each pack gets its own two labels, which the tests expect to show its price and its coin
		// count.
		return new ItemPurchase { price = price, numItems = numItems, priceLabel = Label("Price"), numItemsLabel = Label("Count") };
	}
}
