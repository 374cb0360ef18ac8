// Stand-ins for the store, ad and Game Center plug-ins. Each logs a line of what it was asked.
// The stores say payments can be made but never complete a purchase: nothing is paid and
// nothing calls back. Game Center never signs in.
using UnityEngine;

public class StoreKitBinding
{
	public static bool isLeTang;

	public static bool canMakePayments()
	{
		return true;
	}

	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		Debug.Log("StoreKit: purchase " + productIdentifier + " x" + quantity + " asked, not paid");
	}

	public static bool isProcessing()
	{
		return false;
	}

	public static void requestProductData(string productIdentifiers)
	{
		Debug.Log("StoreKit: product data for " + productIdentifiers);
	}

	public static void share()
	{
		Debug.Log("StoreKit: share");
	}

	public static void showAdmob()
	{
		Debug.Log("StoreKit: show ad banner");
	}

	public static void hideAdmob()
	{
		Debug.Log("StoreKit: hide ad banner");
	}
}

public class GameCenterBinding
{
	public static void authenticateLocalPlayer()
	{
		Debug.Log("GameCenter: sign-in asked, not signed in");
	}

	public static void reportScore(long score, string leaderboardId)
	{
		Debug.Log("GameCenter: score " + score + " for " + leaderboardId + " not sent, not signed in");
	}
}

public class IABAndroid
{
	public static void init(string publicKey)
	{
		Debug.Log("IABAndroid: billing started");
	}

	public static void purchaseProduct(string productId)
	{
		Debug.Log("IABAndroid: purchase " + productId + " asked, not paid");
	}

	public static void stopBillingService()
	{
		Debug.Log("IABAndroid: billing stopped");
	}
}

public class AdBannerObserver
{
	public static void Initialize(string publisherId, string testDeviceId, float refreshRate)
	{
		Debug.Log("AdBannerObserver: banner for " + publisherId);
	}
}

public class Adunion4Unity
{
	public static Adunion4Unity Instance = new Adunion4Unity();

	public void showInterstitialAd(string place)
	{
		Debug.Log("Adunion4Unity: interstitial ad at " + place);
	}
}

public class TapjoyPlugin
{
	public static void ShowOffers()
	{
		Debug.Log("Tapjoy: offers shown");
	}
}
