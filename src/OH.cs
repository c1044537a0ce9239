/*
 * Holds settings and per-run counters in fields, while coins, progress, the chosen model and
 * bought models go straight through PlayerPrefs keys. Awake publishes the instance in oh, keeps it
 * across loads, loads the options and starts Unity IAP with each id in productIds as a consumable.
 * The store callbacks then keep the controller and pay out gold. playLevel sets
 * GameController.levelid before queuing the scene, so the level reads the right id.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Persistent game holder: settings, coins, progress, the shop's models and the store; kept across
/// scene loads.
/// </summary>
public class OH : MonoBehaviour, IStoreListener
{
	[System.Serializable]
	public class ShopItem
	{
		public GameObject model;
		public int price;
	}

	public static OH oh;
	public static bool rateus;
	public static bool donat;

	public int live = 3;
	public int skipPrice = 100;
	public int adsPrice = 50;
	public int videoDelay = 300;
	public int videoDelayX2 = 600;
	public int nextVideoTime;
	public int numRestart;
	/// <summary>
	/// Finish records the level as done only when the coin fraction beats this: 3 of 5 coins (0.6)
	/// does, 2 of 5 (0.4) does not.
	/// </summary>
	public float SuccessPercent = 0.4f;
	public bool limitedFreeVersion = true;
	public bool gfx = true;
	public float mouseSens = 5;
	public float mouseSensMax = 9;
	public bool playMusic = true;
	public bool playSound = true;
	public RuntimeAnimatorController menuAvatar;
	public ShopItem[] shop;

	// Store products and the gold each one pays.
	static string[] productIds = { "gold_1000" };
	/// <summary>
	/// Matched to productIds by index: the product at index 0 pays 1000 gold.
	/// </summary>
	static int[] productGold = { 1000 };
	/// <summary>
	/// Set by OnInitialized; ProductPrice checks it for null first.
	/// </summary>
	static IStoreController store;

	public ShopItem[] models { get { return shop; } }

	public int money
	{
		get { return PlayerPrefs.GetInt("money"); }
		set { PlayerPrefs.SetInt("money", value); }
	}

	public int maxLevel { get { return PlayerPrefs.GetInt("levelDone"); } }

	public int playerModel
	{
		get { return PlayerPrefs.GetInt("playerModel"); }
		set { PlayerPrefs.SetInt("playerModel", value); }
	}

	/// <summary>
	/// Truncated to whole seconds, 12.9 becoming 12.
	/// </summary>
	public int currentTime { get { return (int)Time.realtimeSinceStartup; } }

	void Awake()
	{
		oh = this;
		DontDestroyOnLoad(gameObject);
		OptionsMenu.LoadConfig();

		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (string id in productIds)
		{
			builder.AddProduct(id, ProductType.Consumable);
		}
		UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// Free models are owned from the start; the others once bought.
	/// </summary>
	public bool HaveModel(int index)
	{
		// A model priced 0 counts as owned; any other needs its "model"+index key set to 1 by
		// BuyModel.
		return shop[index].price == 0 || PlayerPrefs.GetInt("model" + index) == 1;
	}

	public void BuyModel(int index)
	{
		PlayerPrefs.SetInt("model" + index, 1);
	}

	public void playLevel(int level)
	{
		GameController.levelid = level;
		Application.LoadLevel("Test_" + level);
	}

	public void playOnline()
	{
		// Starts the level after the highest one done: a levelDone of 3 loads Test_4, and none
		// saved loads Test_1.
		playLevel(maxLevel + 1);
	}

	public static string ProductPrice(int index)
	{
		return store == null ? "" : store.products.WithID(productIds[index]).metadata.localizedPriceString;
	}

	public static void InitiatePurchase(int index)
	{
		store.InitiatePurchase(productIds[index]);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		store = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("Store unavailable: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		// Adds the gold at the bought id's index in productIds.
		money += productGold[System.Array.IndexOf(productIds, e.purchasedProduct.definition.id)];
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
	{
		Debug.Log("Purchase failed: " + p);
	}
}
