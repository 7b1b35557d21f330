/*
 * Wraps persistent player data in properties that each read and write one PlayerPrefs key. Each
 * getter first creates its key with a default if absent, then reads it back. Each setter updates
 * the private field and storage together. The private fields are only caches, because every get
 * reads storage again, so a value written elsewhere under the same key shows up on the next read.
 * PlayerScript reads BikeRunAnimation through GameManagerNew.Instance.gameStats to pick which run
 * animation to stop.
 */
using UnityEngine;   
  
public class GameStats : MonoBehaviour {   
 
	private int coins;   
	private int level2ItemLocked;   
	private int highScore;
	private int magnetpowerupclickCount;
	private int doublecoinpowerupclickcount;
	private int jetpowerupclickcount;
	private int playerSelect;
	/// <summary>
	/// Held as the text "True" or "False" rather than a bool, because PlayerPrefs has no bool type.
	/// </summary>
	private string removeAds;
	private string issoundon;
	private int validBuyMagnetCoins; 
	private int validBuyFlyingJetCoins;
	private int validBuyDoubleCoinsDis;
	private float magnetValue;
	private float jetValue;
	private float doubleCoinValue;
	private	int bikerunanimation;

	void Start () {   
		
	}
	
	/// <summary>
	/// Stored as a float. The extra seconds for the magnet are read by PlayerPowerManager under the
	/// key "MagnetTime", not this one.
	/// </summary>
	public float Magnet_Value{
		get{
			if (!PlayerPrefs.HasKey("magnetValue")) {
				PlayerPrefs.SetInt("magnetValue",0);
			}
			magnetValue=PlayerPrefs.GetFloat("magnetValue");
			return magnetValue;
		}
		set {
			magnetValue = value;
			PlayerPrefs.SetFloat("magnetValue", value);
		}
	}
	public float JetFlying_Value{
		get{
			if (!PlayerPrefs.HasKey("jetValue")) {
				PlayerPrefs.SetInt("jetValue",0);
			}
			jetValue=PlayerPrefs.GetFloat("jetValue");
			return jetValue;
		}
		set {
			jetValue = value;
			PlayerPrefs.SetFloat("jetValue", value);
		}
	}
	public float DoubleCoins_Value{
		get{
			if (!PlayerPrefs.HasKey("doubleCoinValue")) {
				PlayerPrefs.SetInt("doubleCoinValue",0);
			}
			doubleCoinValue=PlayerPrefs.GetFloat("doubleCoinValue");
			return doubleCoinValue;
		}
		set {
			doubleCoinValue = value;
			PlayerPrefs.SetFloat("doubleCoinValue", value);
		}
	}
	
	
	/// <summary>
	/// Integer flag or count under its own key; it starts at 0 the first time it is read.
	/// </summary>
	public int VALIDBuyMagnetCoins{
		get{
			if (!PlayerPrefs.HasKey("validBuyMagnetCoins")) {
				PlayerPrefs.SetInt("validBuyMagnetCoins",0);
			}
			validBuyMagnetCoins=PlayerPrefs.GetInt("validBuyMagnetCoins");
			return validBuyMagnetCoins;
		}
		set {
			validBuyMagnetCoins = value;
			PlayerPrefs.SetInt("validBuyMagnetCoins", value);
		}
	}
	public int VALIDBuyFlyingJetCoins{
		get{
			if (!PlayerPrefs.HasKey("validBuyFlyingJetCoins")) {
				PlayerPrefs.SetInt("validBuyFlyingJetCoins",0);
			}
			validBuyFlyingJetCoins=PlayerPrefs.GetInt("validBuyFlyingJetCoins");
			return validBuyFlyingJetCoins;
		}
		set {
			validBuyFlyingJetCoins = value;
			PlayerPrefs.SetInt("validBuyFlyingJetCoins", value);
		}
	}
	/// <summary>
	/// Index of the chosen player; it defaults to 0, the first entry.
	/// </summary>
	public int PlayerSelect{
		get{
			if (!PlayerPrefs.HasKey("playerSelect")) {
				PlayerPrefs.SetInt("playerSelect",0);
			}
			playerSelect=PlayerPrefs.GetInt("playerSelect");
			return playerSelect;
		}
		set {
			playerSelect = value;
			PlayerPrefs.SetInt("playerSelect", value);
		}
	}
	public int VALIDBuyDoubleCoinsDis{
		get{
			if (!PlayerPrefs.HasKey("validBuyDoubleCoinsDis")) {
				PlayerPrefs.SetInt("validBuyDoubleCoinsDis",0);
			}
			validBuyDoubleCoinsDis=PlayerPrefs.GetInt("validBuyDoubleCoinsDis");
			return validBuyDoubleCoinsDis;
		}
		set {
			validBuyDoubleCoinsDis = value;
			PlayerPrefs.SetInt("validBuyDoubleCoinsDis", value);
		}
	}
	
	
	public int MagnetPowerUpClickCount   
	{   
		get   
		{   
			if (!PlayerPrefs.HasKey("magnetpowerupclickCount"))   
			{   
				PlayerPrefs.SetInt("magnetpowerupclickCount", 0);   
			}   
			magnetpowerupclickCount = PlayerPrefs.GetInt("magnetpowerupclickCount");   
			return magnetpowerupclickCount;   
		}   
		set   
		{   
			magnetpowerupclickCount = value;   
			PlayerPrefs.SetInt("magnetpowerupclickCount", value);   
		}   
	}   
	public int DoubleCoinPowerUpClickCount   
	{   
		get   
		{   
			if (!PlayerPrefs.HasKey("doublecoinpowerupclickcount"))   
			{   
				PlayerPrefs.SetInt("doublecoinpowerupclickcount", 0);   
			}   
			doublecoinpowerupclickcount = PlayerPrefs.GetInt("doublecoinpowerupclickcount");   
			return doublecoinpowerupclickcount;   
		}   
		set   
		{   
			doublecoinpowerupclickcount = value;   
			PlayerPrefs.SetInt("doublecoinpowerupclickcount", value);   
		}   
	}   
	
	public int JetPowerUpClickCount   
	{   
		get   
		{   
			if (!PlayerPrefs.HasKey("jetpowerupclickcount"))   
			{   
				PlayerPrefs.SetInt("jetpowerupclickcount", 0);   
			}   
			jetpowerupclickcount = PlayerPrefs.GetInt("jetpowerupclickcount");   
			return jetpowerupclickcount;   
		}   
		set   
		{   
			jetpowerupclickcount = value;   
			PlayerPrefs.SetInt("jetpowerupclickcount", value);   
		}   
	}   
	
	public int CoinsCount   
	{    
		get   
		{    
			if (!PlayerPrefs.HasKey("coins"))   
			{   
				PlayerPrefs.SetInt("coins", 0);   
			}   
			coins = PlayerPrefs.GetInt("coins");   
			return coins;   
		}   
		set   
		{   
			coins = value;   
			PlayerPrefs.SetInt("coins", value);   
		}   
	}   
	/// <summary>
	/// Kept under "highScore", a separate key from the "Best Score" that Game saves, so the two
	/// values are stored independently.
	/// </summary>
	public int HighScore   
	{    
		get   
		{    
			if (!PlayerPrefs.HasKey("highScore"))   
			{   
				PlayerPrefs.SetInt("highScore", 0);   
			}   
			highScore = PlayerPrefs.GetInt("highScore");   
			return highScore;   
		}   
		set   
		{   
			highScore = value;   
			PlayerPrefs.SetInt ("highScore", value);   
		}   
	}   
	
	public string RemoveAds   
	{   
		get   
		{    
			// A fresh install reads "False" until a setter stores something else.
			if (!PlayerPrefs.HasKey("removeAds"))   
			{   
				PlayerPrefs.SetString("removeAds", "False");   
			}   
			removeAds = PlayerPrefs.GetString("removeAds");   
			return removeAds;   
		}   
		set   
		{   
			removeAds = value;   
			PlayerPrefs.SetString ("removeAds", value);   
		}   
	}   
	public string IsSoundOn   
	{   
		get   
		{    
			// Sound starts on: the first read stores and returns "True".
			if (!PlayerPrefs.HasKey("issoundon"))   
			{   
				PlayerPrefs.SetString("issoundon", "True");   
			}   
			issoundon = PlayerPrefs.GetString("issoundon");   
			return issoundon;   
		}   
		set   
		{   
			issoundon = value;   
			PlayerPrefs.SetString ("issoundon", value);   
		}   
	}   
	
	/// <summary>
	/// Number appended to "Run" to form the clip name that PlayerScript.UpSwiped stops, e.g. 2
	/// stops "Run2".
	/// </summary>
	public int BikeRunAnimation   
	{   
		get   
		{    
			if (!PlayerPrefs.HasKey("bikerunanimation"))   
			{   
				PlayerPrefs.SetInt("bikerunanimation", 0);   
			}   
			bikerunanimation = PlayerPrefs.GetInt("bikerunanimation");   
			return bikerunanimation;   
		}   
		set   
		{   
			bikerunanimation = value;   
			PlayerPrefs.SetInt ("bikerunanimation", value);   
		}   
	}   
} 
