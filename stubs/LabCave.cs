// Stand-in for the LabCave mobile SDK (store, billing, rewarded ads, message box), which can't be
// had here. No store or ad network is reachable: the store never loads or connects by itself, a
// purchase is never paid and calls nothing back, no ad is shown, and a message goes to the console.
// Requests keeps what the game asked for, so a test can see it.
using System;
using System.Collections.Generic;

namespace LabCave
{
	public static class Bridge
	{
		// Only a test's own call sets these.
		public static bool IsStoreLoaded;
		public static bool IsConnected;
		public static readonly Dictionary<string, string> LocalizedPrices = new Dictionary<string, string>();

		public static readonly List<string> Requests = new List<string>();

		public static void loadStore()
		{
			Requests.Add("loadStore");
		}

		public static string getProductLocalizedPrice(string productId)
		{
			string price;
			return LocalizedPrices.TryGetValue(productId, out price) ? price : "";
		}

		public static void buyProduct(string productId)
		{
			Requests.Add(productId);
		}

		public static void showHZIncentivizedAd(string tag)
		{
			Requests.Add(tag);
		}

		public static void showMessage(string title, string message)
		{
			Console.WriteLine(title + " " + message);
			Requests.Add(message);
		}
	}
}
