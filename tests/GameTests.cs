/*
 * Checks the game's scripts end to end through the example scene, moving time with
 * EngineHost.Frame in quarter-second steps. Before building the scene, the constructor clears the
 * engine's objects and timers and replaces SingletonManager.Instance, the platform flag and
 * Bridge's state. All of these are static and would otherwise carry over from one test to the
 * next. Each test runs at least one step so that Start has registered every component. It then
 * presses buttons by direct calls or SendMessage and asserts on labels, buttons, SingletonManager
 * fields and the requests Bridge recorded.
 */
using System.Linq;
using System.Reflection;
using LabCave;
using UnityEngine;
using Xunit;

// The tests share SingletonManager and the stand-ins' static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the example's scene afresh, with the game on its own (not on iOS or Android).
/// </summary>
public class GameTests
{
	/// <summary>
	/// 0.25 is exact in binary floating point, so Time.time stays an exact multiple of it and
	/// Run(1) is four frames.
	/// </summary>
	private const float Step = 0.25f;
	private readonly Scene scene;
	private readonly SingletonManager game;

	public GameTests()
	{
		EngineHost.Clear();
		SingletonManager.Instance = game = new SingletonManager();
		// Off the store by default, so purchases are granted at once; tests that need the store
		// set this to true themselves.
		AppEventHandler.isiOSorAndroid = false;
		Bridge.IsStoreLoaded = Bridge.IsConnected = false;
		Bridge.LocalizedPrices.Clear();
		Bridge.Requests.Clear();
		scene = Scene.Build();
	}

	private static void Run(float seconds)
	{
		// Runs seconds / Step frames, rounded up: Run(1) runs 4, Run(Step + 1) runs 5 and
		// Run(0.5f) runs 2.
		for (float time = 0; time < seconds; time += Step)
		{
			EngineHost.Frame(Step);
		}
	}

	private T Menu<T>() where T : Component
	{
		return scene.menu.GetComponent<T>();
	}

	private int[] CarsBought()
	{
		return new[] { game.Car01Purchased, game.Car02Purchased, game.Car03Purchased };
	}

	[Fact]
	public void ModelSwingsAndBobsWithTheSineOfTheTimeSinceStart()
	{
		// Start runs on the first frame, and four more frames put Time.time 1 s past it. The
		// expected angle is therefore sin(1) × 90 / 2 and the height is the scene's 2 plus sin(1)
		// × 10 / 2.
		Run(Step + 1);
		Assert.Equal(Mathf.Sin(1) * 90 / 2, scene.model.transform.rotation.eulerAngles.y, 3);
		Assert.Equal(2 + Mathf.Sin(1) * 10 / 2, scene.model.transform.position.y, 3);
	}

	[Fact]
	public void ShowroomCarTurnsWithSmokeAndRearWheelsOnlyWhileTurningAndPicksAgainEveryFourSeconds()
	{
		Run(Step);
		RandomRotation showroom = scene.showroomCar.GetComponent<RandomRotation>();
		float started = Time.time;
		bool picked = showroom.wheelSmokeLeft.enableEmission;
		bool changed = false;
		// Steps until the smoke flips. On each frame it checks that both emitters agree and that
		// the car's heading and the rear wheel change exactly when smoke was on at the frame's
		// start.
		for (int frame = 0; frame < 800 && !changed; frame++)
		{
			bool turning = showroom.wheelSmokeLeft.enableEmission;
			Assert.Equal(turning, showroom.wheelSmokeRight.enableEmission);
			float car = scene.showroomCar.transform.rotation.eulerAngles.y;
			float rearWheel = showroom.rearWheels[1].localRotation.eulerAngles.x;
			EngineHost.Frame(Step);
			Assert.Equal(turning, car != scene.showroomCar.transform.rotation.eulerAngles.y);
			Assert.Equal(turning, rearWheel != showroom.rearWheels[1].localRotation.eulerAngles.x);
			changed = showroom.wheelSmokeLeft.enableEmission != picked;
		}
		Assert.True(changed);
		// The flip must fall a whole number of 4 s periods (360 / 90) after the loop began.
		Assert.Equal(0, (Time.time - started) % (360 / 90));

		// A front wheel left steered comes back to straight once the car stands, and stays there.
		for (int frame = 0; frame < 800 && showroom.wheelSmokeLeft.enableEmission; frame++)
		{
			EngineHost.Frame(Step);
		}
		// Steers the wheel to 10 degrees by hand while the car stands still. Two frames of 0.4 s
		// are expected to leave it at 358 degrees, which is -2 once wrapped.
		showroom.frontWheels[0].rotation = Quaternion.Euler(0, 10, 0);
		EngineHost.Frame(0.4f);
		EngineHost.Frame(0.4f);
		Assert.Equal(358, showroom.frontWheels[0].localRotation.eulerAngles.y, 3);
	}

	[Fact]
	public void CarsArePricedBoughtOneOrAllAtOnceAndRefunded()
	{
		Run(Step);
		CarsPurchasesManager cars = Menu<CarsPurchasesManager>();
		// Index 2 is expected to show its localized price, and index 0 to show Buy.
		Bridge.LocalizedPrices["com.om.hill.bike.free.thirdcar"] = "1,99 €";
		Assert.Equal("1,99 €", cars.GetPrice(2));
		Assert.Equal("Buy", cars.GetPrice(0));
		Assert.True(cars.TryToPurchase(2));
		Assert.Equal(new[] { 0, 1, 0 }, CarsBought());
		UIButton unlockAll = Menu<MainMenu>().unlockAllButton;
		Assert.True(unlockAll.enabled);
		// Sending -1 buys every car at once, and MainMenu is then expected to grey out and disable
		// the unlock-all button.
		scene.menu.SendMessage("TryToPurchase", -1);
		Assert.Equal(new[] { 1, 1, 1 }, CarsBought());
		Assert.False(unlockAll.enabled);
		Assert.Equal(Color.grey, unlockAll.defaultColor);
		cars.RefundCar(2);
		Assert.Equal(new[] { 1, 0, 1 }, CarsBought());
		// -1 refunds every car, the same way -1 bought them all.
		cars.RefundCar(-1);
		Assert.Equal(new[] { 0, 0, 0 }, CarsBought());
	}

	[Fact]
	public void CoinPacksArePricedAndEachPackTheDoublerAndFreeAndSocialCoinsAreGranted()
	{
		Run(Step);
		CoinPurchasesManager coins = Menu<CoinPurchasesManager>();
		Assert.Equal(new[] { "0.99€", "2.99€", "4.99€" }, coins.coins.Select(pack => pack.priceLabel.text));
		Assert.Equal(new[] { "500", "2000", "5000" }, coins.coins.Select(pack => pack.numItemsLabel.text));
		UILabel coinsLabel = scene.guiScene.GetComponent<GUISceneController>().coinsLabel;
		// Each pack adds its count: 500, then +2000, then +5000. Free coins add 50 and social
		// coins add 200, and after every press the label must match CoinsEarned.
		int[] earned = new[] { "BuyFirstPackCoins", "BuySecondPackCoins", "BuyThirdPackCoins", "PurchaseFreeCoins", "GrantSocialCoins" }.Select(button => {
			scene.menu.SendMessage(button);
			Assert.Equal(game.CoinsEarned.ToString(), coinsLabel.text);
			return game.CoinsEarned;
		}).ToArray();
		Assert.Equal(new[] { 500, 2500, 7500, 7550, 7750 }, earned);

		UpgradeManager upgradeManager = Menu<UpgradeManager>();
		// Sent twice, yet the multiplier must stay 2 rather than 4, with the button greyed and the
		// label reading DONE!.
		scene.menu.SendMessage("BuyX2Coins");
		scene.menu.SendMessage("BuyX2Coins");
		Assert.Equal(2, game.X2Multiplier);
		Assert.False(upgradeManager.x2_Button.enabled);
		Assert.Equal(Color.grey, upgradeManager.x2_Button.defaultColor);
		Assert.Equal("DONE!", upgradeManager.x2_Price.text);
		coins.RefundX2Coins();
		Assert.Equal(1, game.X2Multiplier);
	}

	[Fact]
	public void NormalUpgradesArePricedAndPaidForAndPremiumOrPastTheLastOnesAreNot()
	{
		Run(Step);
		UpgradeController upgrades = Menu<UpgradeController>();
		// Prices come straight from the table, and a level past its end costs 0.
		Assert.Equal(new[] { 100, 300, 800, 2500, 0 }, Enumerable.Range(0, 5).Select(upgrades.CalculatePrice));
		Assert.True(upgrades.isNextUpgradeNormal(2));
		Assert.False(upgrades.isNextUpgradeNormal(3));
		// With 3000 coins, level 2 costs 800 and leaves 2200. Levels 3 and 4 are refused, and
		// nothing is charged for them.
		game.CoinsEarned = 3000;
		Assert.True(upgrades.CanUpgrade(2));
		Assert.Equal(2200, game.CoinsEarned);
		Assert.False(upgrades.CanUpgrade(3));
		Assert.False(upgrades.CanUpgrade(4));
		Assert.Equal(2200, game.CoinsEarned);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	public void TheSelectedCarStartsWithItsBoughtUpgrades(int selectedCar)
	{
		// Sets this car's levels before the first frame, so CarController's Start applies them.
		game.indexSelectedCar = selectedCar;
		foreach ((string upgrade, int level) in new[] { ("Fuel", 1), ("TorqueOnAir", 2), ("Control", 3), ("Power", 0) })
		{
			typeof(SingletonManager).GetField("Car0" + selectedCar + upgrade).SetValue(game, level);
		}
		Run(Step);
		CarController car = scene.raceCar.GetComponent<CarController>();
		Assert.Same(car, game.carController);
		// Each group adds upgrades[level]. Fuel 1 adds the size-1 entry: 100+10, 5+0.5 and 2+0.25.
		// TorqueOnAir 2 adds 50+10. Control 3 adds the size-4 entry: suspension 1+0.5 and centre
		// of mass -0.5-0.5. Power 0 adds the size-0.5 entry: 400+10, 200+5 and 300+7.5.
		Assert.Equal(new[] { 110, 5.5f, 2.25f, 60, 1.5f, 410, 205, 307.5f }, new[] { car.maxFuel, car.timeSubFuelIdle, car.timeSubFuelMoving, car.torqueOnAir, car.suspension, car.maxTorqueAccelerate, car.maxTorqueDecelerate, car.maxTorqueBreak });
		Assert.Equal(new Vector3(0, -1, 0.2f), scene.raceCar.GetComponent<Rigidbody>().centerOfMass);
		// A second apply must leave the centre of mass unchanged, since it is reset from the
		// recorded original each time.
		Menu<UpgradeController>().ApplyUpgrade();
		Assert.Equal(new Vector3(0, -1, 0.2f), scene.raceCar.GetComponent<Rigidbody>().centerOfMass);
	}

	[Fact]
	public void WithoutEnoughCoinsNothingIsChargedAndTheStoreOffersAPackOnlyWhenOneCoversThePrice()
	{
		Run(Step);
		UpgradeController upgrades = Menu<UpgradeController>();
		// 200 coins against a price of 800 leaves a shortfall of 600. Off the store, nothing is
		// asked for.
		game.CoinsEarned = 200;
		Assert.False(upgrades.CanUpgrade(2));
		Assert.Empty(Bridge.Requests);

		// On the store, the expected offer is the 2000-coin pack for a shortfall of 600 and the
		// 500-coin pack for a shortfall of 100, each with a message naming the shortfall.
		AppEventHandler.isiOSorAndroid = true;
		Assert.False(upgrades.CanUpgrade(2));
		Assert.Equal(new[] { "loadStore", "You need 600 more coins." }, Bridge.Requests);
		Assert.Equal("com.om.hill.bike.free.pileofcoins", game.PackageToBuy);
		Bridge.IsStoreLoaded = true;
		Assert.False(upgrades.CanUpgrade(1));
		Assert.Equal("You need 100 more coins.", Bridge.Requests.Last());
		Assert.Equal("com.om.hill.bike.free.stackofcoins", game.PackageToBuy);
		Bridge.Requests.Clear();
		// At 9000 the shortfall is 8800, more than the largest pack's 5000, so no message is
		// expected and nothing is charged.
		upgrades.prices[2] = 9000;
		Assert.False(upgrades.CanUpgrade(2));
		Assert.Empty(Bridge.Requests);
		Assert.Equal(200, game.CoinsEarned);
	}

	[Fact]
	public void OnlyAYesToTheBuyMoreCoinsDialogBuysThePackOffered()
	{
		Run(Step);
		AppEventHandler.isiOSorAndroid = true;
		// Leaves a pack offered in PackageToBuy; the dialog's answer is then sent as a bool.
		Menu<UpgradeController>().CanUpgrade(2);
		Bridge.Requests.Clear();
		scene.menu.SendMessage("OnBuyMoreCoinsDialogComplete", false);
		Assert.Empty(Bridge.Requests);
		Assert.False(game.PlayerBuying);
		scene.menu.SendMessage("OnBuyMoreCoinsDialogComplete", true);
		Assert.Equal(new[] { "com.om.hill.bike.free.pileofcoins" }, Bridge.Requests);
		Assert.True(game.PlayerBuying);
		// Saying yes only sends the purchase request; no coins are granted.
		Assert.Equal(0, game.CoinsEarned);
	}

	[Fact]
	public void OnTheStoreEachPurchaseAsksForItsProductAndGrantsNothing()
	{
		Run(Step);
		AppEventHandler.isiOSorAndroid = true;
		CarsPurchasesManager cars = Menu<CarsPurchasesManager>();
		// On the store, each purchase only records its product request. Nothing is granted, and
		// PlayerBuying is set.
		Assert.False(cars.TryToPurchase(-1));
		cars.TryToPurchase(1);
		cars.TryToPurchase(2);
		cars.TryToPurchase(3);
		CoinPurchasesManager coins = Menu<CoinPurchasesManager>();
		coins.BuyX2Coins();
		coins.BuyFirstPackCoins();
		coins.BuySecondPackCoins();
		coins.BuyThirdPackCoins();
		coins.PurchaseFreeCoins();
		Assert.Equal(new[] { "unlockall", "secondcar", "thirdcar", "fourthcar", "doublecoins", "stackofcoins", "pileofcoins", "vaultofcoins" }.Select(product => "com.om.hill.bike.free." + product).Append("free-coins"), Bridge.Requests);
		Assert.True(game.PlayerBuying);
		Assert.Equal(new[] { 0, 0, 0 }, CarsBought());
		Assert.Equal(0, game.CoinsEarned);
		Assert.Equal(1, game.X2Multiplier);
	}

	[Fact]
	public void OnTheStoreCoinPacksShowLocalizedPricesOnlyOnceItIsLoadedAndConnected()
	{
		Run(Step);
		AppEventHandler.isiOSorAndroid = true;
		CoinPurchasesManager coins = Menu<CoinPurchasesManager>();
		Bridge.LocalizedPrices["com.om.hill.bike.free.vaultofcoins"] = "4,99 €";
		// Loaded but not connected, so the labels show BUY and no price is read. Across both
		// calls, loadStore is asked for only once.
		Bridge.IsStoreLoaded = true;
		coins.SetPrices();
		Assert.Equal("BUY", coins.coins[2].priceLabel.text);
		Assert.Equal(new[] { "loadStore" }, Bridge.Requests);
		Bridge.IsConnected = true;
		coins.SetPrices();
		Assert.Equal("4,99 €", coins.coins[2].priceLabel.text);
		Assert.Equal("5000", coins.coins[2].numItemsLabel.text);
		Assert.Single(Bridge.Requests);
	}

	[Fact]
	public void TheCarPurchaseSoundIsNotStartedAgainWhileItStillPlays()
	{
		Run(Step);
		CarsPurchasesManager cars = Menu<CarsPurchasesManager>();
		// The clip lasts 1.5 s. After 1 s the first sound still plays, so the second purchase must
		// not start another. 0.5 s later the first sound has ended, so the third purchase starts a
		// new one.
		cars.PurchaseCar(1);
		Run(1);
		cars.PurchaseCar(2);
		Assert.True(GameObject.Find("Audio: Purchase"));
		Run(0.5f);
		Assert.False(GameObject.Find("Audio: Purchase"));
		cars.PurchaseCar(3);
		Assert.True(GameObject.Find("Audio: Purchase"));
	}

	[Fact]
	public void EveryProgressFieldIsSavedToPlayerPrefsUnderItsName()
	{
		Run(Step);
		// Gives every int field a distinct value (100, 101 and so on), so a key saved under the
		// wrong name would show.
		FieldInfo[] progress = typeof(SingletonManager).GetFields().Where(field => field.FieldType == typeof(int)).ToArray();
		for (int i = 0; i < progress.Length; i++)
		{
			progress[i].SetValue(game, 100 + i);
		}
		scene.menu.SendMessage("PurchaseCar", 2);
		// 22 is the number of int fields SaveData writes; a new int field changes this count and
		// also needs its own SetInt.
		Assert.Equal(22, progress.Length);
		Assert.All(progress, field => Assert.Equal(field.GetValue(game), PlayerPrefs.GetInt(field.Name)));
	}
}
