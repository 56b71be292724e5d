/*
 * Runs the game's scene from the command line. It builds the scene and runs one frame. Then, for
 * each argument, it sends that method name to the menu object, passing the part after a colon as a
 * bool or an int, and runs 50 frames after each send. At the end it prints what the coin label,
 * coin packs, doubler and unlock-all buttons, SingletonManager, PlayerPrefs, race car, showroom
 * car and model hold, reading each straight from its component.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does Unity's part on the stand-ins. It loads the scene, presses the menu's buttons
/// named on the command line (Method or Method:value), a second of frames after each, and prints
/// what a player would see and what the game kept.
/// </summary>
public static class Program
{
	/// <summary>
	/// 0.02 s per frame, so each loop of 50 frames moves Time.time on by 1 s.
	/// </summary>
	private const float FrameTime = 0.02f;

	public static void Main(string[] args)
	{
		Scene scene = Scene.Build();
		// This first frame calls Start on every component, which is where components such as
		// MainMenu and UpgradeManager put themselves into SingletonManager. Before it, those
		// fields are still null.
		EngineHost.Frame(FrameTime);
		foreach (string arg in args)
		{
			// "BuyX2Coins" gives one part and sends no value, while "TryToPurchase:-1" gives two
			// parts and sends -1. Any text after a second colon is ignored.
			string[] parts = arg.Split(':');
			scene.menu.SendMessage(parts[0], parts.Length > 1 ? Value(parts[1]) : null);
			for (int frame = 0; frame < 50; frame++)
			{
				EngineHost.Frame(FrameTime);
			}
		}

		Console.WriteLine("Coins label: " + scene.guiScene.GetComponent<GUISceneController>().coinsLabel.text);
		foreach (ItemPurchase pack in scene.menu.GetComponent<CoinPurchasesManager>().coins)
		{
			Console.WriteLine("Coin pack: " + pack.numItemsLabel.text + " coins for " + pack.priceLabel.text);
		}
		UpgradeManager upgradeManager = scene.menu.GetComponent<UpgradeManager>();
		Console.WriteLine("X2 button: enabled " + upgradeManager.x2_Button.enabled + ", colour " + upgradeManager.x2_Button.defaultColor + ", label " + upgradeManager.x2_Price.text);
		Console.WriteLine("Unlock all button: enabled " + scene.menu.GetComponent<MainMenu>().unlockAllButton.enabled);
		SingletonManager game = SingletonManager.Instance;
		Console.WriteLine("Cars bought: " + game.Car01Purchased + " " + game.Car02Purchased + " " + game.Car03Purchased + ", X2 multiplier " + game.X2Multiplier + ", coins " + game.CoinsEarned);
		// Lists every int field of SingletonManager with the value PlayerPrefs holds under the
		// field's name. A key that was never saved reads as 0.
		Console.WriteLine("Saved: " + string.Join(", ", typeof(SingletonManager).GetFields().Where(field => field.FieldType == typeof(int)).Select(field => field.Name + " " + PlayerPrefs.GetInt(field.Name))));
		CarController car = scene.raceCar.GetComponent<CarController>();
		// Only the fields CarController declares itself are listed, so the inherited enabled and
		// name are left out.
		Console.WriteLine("Race car: " + string.Join(", ", typeof(CarController).GetFields().Where(field => field.DeclaringType == typeof(CarController)).Select(field => field.Name + " " + field.GetValue(car))) + ", centerOfMass " + car.GetComponent<Rigidbody>().centerOfMass);
		RandomRotation showroom = scene.showroomCar.GetComponent<RandomRotation>();
		Console.WriteLine("Showroom car: rotation " + showroom.transform.rotation + ", front wheel " + showroom.frontWheels[0].localRotation + ", rear wheel " + showroom.rearWheels[0].localRotation + ", smoke " + showroom.wheelSmokeLeft.enableEmission);
		Console.WriteLine("Model: rotation " + scene.model.transform.rotation + ", position " + scene.model.transform.position);
	}

	private static object Value(string text)
	{
		bool flag;
		// Text such as "true" or "False" becomes a bool, because bool.TryParse ignores case.
		// Anything else must be an integer, such as "2" becoming 2, or int.Parse throws.
		return bool.TryParse(text, out flag) ? (object)flag : int.Parse(text);
	}
}
