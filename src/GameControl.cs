/*
 * Keeps the player's progress, gold, skin and purchases in PlayerPrefs and connects the game to
 * the store, ads, Facebook and analytics. Awake publishes the single instance in the static
 * control field and keeps it across scene loads. Start loads the saved state, fires OnLoaded and
 * then asks the store for its inventory. Most changes to progress, gold or purchases end in Save,
 * which rewrites every PlayerPrefs key at once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Analytics;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using OnePF;
using Facebook.Unity;

/// <summary>
/// The game's persistent controller: progress kept in PlayerPrefs, gold, prices, skins, the store,
/// ads and Facebook. It lives on the first scene's object and is kept across scene loads.
/// </summary>
public class GameControl : MonoBehaviour
{
	public static GameControl control;

	public event System.Action OnLoaded;
	public event System.Action OnStoreInfoGot;
	public event System.Action OnAvatarGot;
	public event IntParam OnGoldGot;
	public event IntParam OnGoldSpent;

	public int startGold = 100;
	public int plusMoveBasePrice = 5;
	public int helpBasePrice = 10;
	public int compitRestart = 10;
	public bool isCompit;
	public bool showAdd = true;
	public int bannerlevel = 3;
	public string[] SKU = new string[0];
	public int[] skuGold = new int[0];
	public string skuNoAds = string.Empty;

	public Dictionary<int, int> tries = new Dictionary<int, int>();
	public Dictionary<int, int> helps = new Dictionary<int, int>();
	public List<int> skipedLevels = new List<int>();
	public List<ISkinner> objectstoskin = new List<ISkinner>();
	Dictionary<int, int> failedTries = new Dictionary<int, int>();
	List<string> purchases = new List<string>();

	public int openedLevel = 1;
	public int menulevel;
	public int leveltoload;
	public bool isgameactive = true;
	public int skinid;
	public int currentSkinId;
	public Sprite fbavatar;

	int goldAmount;
	Inventory inventory;
	InterstitialAd interstitial;

	/// <summary>
	/// Each set saves, then fires OnGoldGot with a positive change or OnGoldSpent with the amount
	/// spent. For example, going from 100 to 80 fires OnGoldSpent(20), while setting the same value
	/// only saves.
	/// </summary>
	public int gold
	{
		get { return goldAmount; }
		set
		{
			int change = value - goldAmount;
			goldAmount = value;
			Save();
			if (change > 0 && OnGoldGot != null) OnGoldGot(change);
			if (change < 0 && OnGoldSpent != null) OnGoldSpent(-change);
		}
	}

	public int levelCount { get { return GetComponent<LevelMap>().levelTypes.Count; } }
	/// <summary>
	/// Scene 1 is the menu (LoadMenu loads it), so scene 2 holds level 1.
	/// </summary>
	public int currentLevel { get { return Application.loadedLevel - 1; } }
	public string levelName { get { return LevelName(currentLevel); } }
	public string skinfolder { get { return "Materials/Skin" + currentSkinId + "/"; } }

	public int ScreenResolutionType { get { return ResolutionType(Mathf.Min(Screen.width, Screen.height)); } }
	public int PortraitResolutionType { get { return ResolutionType(Screen.width); } }

	/// <summary>
	/// A side of 750 pixels is type 1. A side of 1400 or more is type 3.
	/// </summary>
	int ResolutionType(float side)
	{
		if (side < 600) return 0;
		if (side < 900) return 1;
		if (side < 1400) return 2;
		return 3;
	}

	void Awake()
	{
		control = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Listeners that subscribe to OnLoaded after this runs miss it. The handlers are added before
	/// init and queryInventory so that the inventory answer reaches InventoryGot.
	/// </summary>
	void Start()
	{
		Load();
		if (OnLoaded != null) OnLoaded();
		OpenIABEventManager.queryInventorySucceededEvent += InventoryGot;
		OpenIABEventManager.purchaseSucceededEvent += PurchaseSucceeded;
		OpenIABEventManager.purchaseFailedEvent += PurchaseFailed;
		OpenIAB.init(new Options());
		OpenIAB.queryInventory(SKU);
	}

	/// <summary>
	/// The store events are static, so leaving these handlers attached would keep this object
	/// referenced after it is gone.
	/// </summary>
	void OnDisable()
	{
		OpenIABEventManager.queryInventorySucceededEvent -= InventoryGot;
		OpenIABEventManager.purchaseSucceededEvent -= PurchaseSucceeded;
		OpenIABEventManager.purchaseFailedEvent -= PurchaseFailed;
	}

	void OnLevelWasLoaded(int level)
	{
		ActivateGems(true);
	}

	// ---------- Progress ----------

	public void Load()
	{
		// Load writes the field, not the gold property, so no gold events fire and no save happens
		// while loading.
		goldAmount = PlayerPrefs.GetInt("gold", startGold);
		openedLevel = PlayerPrefs.GetInt("opened", 1);
		skinid = PlayerPrefs.GetInt("skin", 0);
		tries = ReadTable("tries");
		failedTries = ReadTable("fails");
		helps = ReadTable("helps");
		// Skipped levels are stored as the keys of a table whose values are all 0.
		skipedLevels = new List<int>(ReadTable("skipped").Keys);
		purchases = new List<string>(PlayerPrefs.GetString("purchases", "").Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
		showAdd = !purchasesContains(skuNoAds);
	}

	public void Save()
	{
		PlayerPrefs.SetInt("gold", goldAmount);
		PlayerPrefs.SetInt("opened", openedLevel);
		PlayerPrefs.SetInt("skin", skinid);
		WriteTable("tries", tries);
		WriteTable("fails", failedTries);
		WriteTable("helps", helps);
		Dictionary<int, int> skipped = new Dictionary<int, int>();
		foreach (int l in skipedLevels) skipped[l] = 0;
		WriteTable("skipped", skipped);
		PlayerPrefs.SetString("purchases", string.Join(",", purchases.ToArray()));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The stored form is "key:value" pairs joined by commas, for example "3:2,5:1". A pair that is
	/// not two integers makes int.Parse throw.
	/// </summary>
	Dictionary<int, int> ReadTable(string key)
	{
		Dictionary<int, int> table = new Dictionary<int, int>();
		foreach (string pair in PlayerPrefs.GetString(key, "").Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
		{
			string[] p = pair.Split(':');
			table[int.Parse(p[0])] = int.Parse(p[1]);
		}
		return table;
	}

	void WriteTable(string key, Dictionary<int, int> table)
	{
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<int, int> p in table) pairs.Add(p.Key + ":" + p.Value);
		PlayerPrefs.SetString(key, string.Join(",", pairs.ToArray()));
	}

	public bool isLevelOpened(int level)
	{
		return level <= openedLevel;
	}

	public bool doNextLevelExists(int level)
	{
		return level + 1 <= levelCount;
	}

	/// <summary>
	/// Returns true when the level was completed before, so the game goes straight on to the next
	/// level; the first time it records the tries, opens the next level and returns false.
	/// </summary>
	public bool CompleteLevel(int level, int turnsLeft)
	{
		// Level scenes start at index 2, so the next level's scene is level + 2. For level 3 that
		// is scene 5.
		leveltoload = level + 2;
		LogEvent("Level complete", new Dictionary<string, string> { { "Level: ", level.ToString() }, { "Turns left: ", turnsLeft.ToString() } });
		// A level that already has an entry in tries has been completed before. In that case
		// nothing is recorded or saved.
		if (tries.ContainsKey(level)) return true;
		int failed;
		failedTries.TryGetValue(level, out failed);
		// The count includes the winning attempt. Two earlier failures store 3.
		tries[level] = failed + 1;
		if (openedLevel < level + 1) openedLevel = level + 1;
		skipedLevels.Remove(level);
		Save();
		return false;
	}

	public void FailLevel(int level)
	{
		int failed;
		failedTries.TryGetValue(level, out failed);
		failedTries[level] = failed + 1;
		Save();
		LogEvent("Level failed", new Dictionary<string, string> { { "Level: ", level.ToString() } });
	}

	public void AddHelp(int level)
	{
		int turn = Board.board.turnNumber;
		// This keeps the highest turn number at which help was taken for the level.
		if (!helps.ContainsKey(level) || helps[level] < turn) helps[level] = turn;
		Save();
	}

	public int LeastScipped()
	{
		// With no skipped levels, this falls back to the highest opened level.
		if (skipedLevels.Count == 0) return openedLevel;
		int least = skipedLevels[0];
		foreach (int l in skipedLevels) if (l < least) least = l;
		return least;
	}

	public void ResetGame()
	{
		// Purchases and the chosen skin are left as they are. OnLoaded then lets listeners refresh
		// from the reset values.
		goldAmount = startGold;
		openedLevel = 1;
		tries.Clear();
		failedTries.Clear();
		helps.Clear();
		skipedLevels.Clear();
		menulevel = 1;
		Save();
		if (OnLoaded != null) OnLoaded();
	}

	public string LevelName(int level)
	{
		return level.ToString();
	}

	public int RandomLevel()
	{
		// The integer Random.Range excludes its upper bound, so the pick is 1 to openedLevel.
		// Adding 1 turns it into a scene index; with openedLevel 4 that is scene 2 to 5.
		return Random.Range(1, openedLevel + 1) + 1;
	}

	public int plusMovePrice(int tier)
	{
		// Tier 0 costs 5 and tier 2 costs 15 with the default base price.
		return plusMoveBasePrice * (tier + 1);
	}

	public int TurnHelPrice(int turnNumber)
	{
		// With the default base of 10, help at turn 3 costs 40.
		return helpBasePrice * (turnNumber + 1);
	}

	// ---------- Competition ----------

	public void SuccesCompit(float delay)
	{
		LogEvent("Competition won", new Dictionary<string, string> { { "Level: ", currentLevel.ToString() } });
		// The call is made by method name, so renaming LoadMenu would stop the menu from loading.
		Invoke("LoadMenu", delay);
	}

	public void FailCompit(float delay)
	{
		FailLevel(currentLevel);
		Invoke("LoadMenu", delay);
	}

	void LoadMenu()
	{
		Application.LoadLevel(1);
	}

	// ---------- Gems and skins ----------

	public void ActivateGems(bool b)
	{
		isgameactive = b;
		// Disabling the main camera's PhysicsRaycaster stops pointer events from reaching 3D
		// objects such as gems.
		if (Camera.main != null && Camera.main.GetComponent<PhysicsRaycaster>() != null)
			Camera.main.GetComponent<PhysicsRaycaster>().enabled = b;
	}

	public void changeskin(int id)
	{
		currentSkinId = id;
		skinid = id;
		Save();
		// Each object registered in objectstoskin is told the new id.
		foreach (ISkinner s in objectstoskin) s.changeskin(id);
	}

	// ---------- Store ----------

	void InventoryGot(Inventory i)
	{
		inventory = i;
		// The store's inventory may hold the no-ads purchase, so showAdd is worked out again here.
		showAdd = !purchasesContains(skuNoAds);
		if (OnStoreInfoGot != null) OnStoreInfoGot();
	}

	public SkuDetails GetSkuDetails(int i)
	{
		// This returns null until the inventory has arrived, or when the index is outside SKU.
		if (inventory == null || i < 0 || i >= SKU.Length) return null;
		return inventory.GetSkuDetails(SKU[i]);
	}

	public string StorePrice(int i)
	{
		SkuDetails s = GetSkuDetails(i);
		if (s == null || string.IsNullOrEmpty(s.Price)) return string.Empty;
		// Price and currency code are joined with no space between them.
		return s.Price + s.CurrencyCode;
	}

	public bool purchasesContains(string sku)
	{
		return purchases.Contains(sku) || (inventory != null && inventory.HasPurchase(sku));
	}

	/// <summary>
	/// A true result means only that the request was sent. Success or failure arrives later through
	/// the store events.
	/// </summary>
	public bool Buy(int i)
	{
		if (i < 0 || i >= SKU.Length) return false;
		OpenIAB.purchaseProduct(SKU[i]);
		return true;
	}

	void PurchaseSucceeded(Purchase p)
	{
		// skuGold runs parallel to SKU. A positive amount marks a product as consumable gold.
		int i = System.Array.IndexOf(SKU, p.Sku);
		if (i >= 0 && i < skuGold.Length && skuGold[i] > 0)
		{
			gold += skuGold[i];
			// Consuming the purchase lets the same gold pack be bought again.
			OpenIAB.consumeProduct(p);
		}
		else if (!purchases.Contains(p.Sku)) purchases.Add(p.Sku);
		Save();
		LogEvent("Purchase", new Dictionary<string, string> { { "SKU: ", p.Sku } });
		// Querying again fires InventoryGot, which updates showAdd after a no-ads purchase.
		OpenIAB.queryInventory(SKU);
		SwitchGui.switchgui.ThanksForPurchase();
		SwitchGui.switchgui.CheckPurchases();
	}

	void PurchaseFailed(string error)
	{
		Debug.Log(error);
		SwitchGui.switchgui.PurchaseFailed();
	}

	// ---------- Ads ----------

	public void GetInterstitial()
	{
		// Any earlier ad is destroyed before a new one replaces it.
		if (interstitial != null) interstitial.Destroy();
		interstitial = new InterstitialAd("interstitial");
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public void ShowInterstitial()
	{
		// The ad is shown only when ads are on and one has finished loading.
		if (showAdd && interstitial != null && interstitial.IsLoaded()) interstitial.Show();
	}

	// ---------- Facebook ----------

	public void CallFBLogin()
	{
		if (!FB.IsInitialized) FB.Init(delegate { });
		// The login result is ignored. IfFacebookLoggedIn reads FB.IsLoggedIn directly.
		FB.LogInWithReadPermissions(new List<string> { "public_profile" }, delegate (LoginResult r) { IfFacebookLoggedIn(); });
	}

	public void IfFacebookLoggedIn()
	{
		// The login button is shown only while the player is not logged in.
		SwitchGui.switchgui.ActivateFBButton(!FB.IsLoggedIn);
		if (FB.IsLoggedIn) FB.API("/me/picture", HttpMethod.GET, AvatarGot);
	}

	void AvatarGot(GraphResult r)
	{
		if (r.Texture == null) return;
		// The sprite covers the whole texture, with its pivot at the centre.
		fbavatar = Sprite.Create(r.Texture, new Rect(0, 0, r.Texture.width, r.Texture.height), new Vector2(0.5f, 0.5f));
		if (OnAvatarGot != null) OnAvatarGot();
	}

	public void LogEvent(string name, Dictionary<string, string> values)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		// Analytics.CustomEvent takes object values, so the strings are copied into a new
		// dictionary.
		foreach (KeyValuePair<string, string> p in values) data[p.Key] = p.Value;
		Analytics.CustomEvent(name, data);
	}
}
