/*
 * Holds the game's shared state as public static fields with start-up defaults: currencies,
 * purchase and social flags, level progress, the current chapter and level, car upgrade levels and
 * prices, and per-run combat counters. Any code can read or overwrite these values at any time.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Data 
{

	public static int gameStartCount = 1;

	public static int languageNo = LocalizationLanguage.ENGLISH;

	public static int currency1 = 5000;

	public static int currency2 = 10;

	public static bool adsBuy = false;

	public static bool musicBuy = false;

	public static bool royalPackBuy = false;

	public static bool instagramStatus = false;
	
	public static bool facebookStatus = false;
	
	public static bool shareStatus = false;
	
	public static bool rateStatus = false;

	public static int totalNoOfLevels = 75;

	public static int levelsPerChapter = 15;

	/// <summary>
	/// Sized once, when the class is initialized, from totalNoOfLevels. This works because that
	/// field is declared above and so is set first. With 75 levels the valid indices are 0 to 74.
	/// Changing totalNoOfLevels later does not resize this array or levelStarsArray. Every entry
	/// starts false.
	/// </summary>
	public static bool[] levelLockArray = new bool[totalNoOfLevels];

	/// <summary>
	/// Every entry starts at 0.
	/// </summary>
	public static int[] levelStarsArray = new int[totalNoOfLevels];

	public static int chapterIndex = 0;

	public static int levelIndex = 0;

	public static int totalLevelIndex = 0;

	public static AdId adId;

	public static int totalStarsWin = 0;

	public static bool musicRepeat = false;

	public static int carHealthPower = 0;

	public static int carFrontGunPower = 0;

	public static int carSideGunPower = 0;

	/// <summary>
	/// Ten prices per list. The three lists hold the same values but are separate List instances,
	/// so editing one leaves the others unchanged.
	/// </summary>
	public static List<int> carHealthUpgradePrice = new List<int>(){5000,15000,30000,40000,50000,70000,90000,120000,150000,200000};
	
	public static List<int> carFrontGunUpgradePrice = new List<int>(){5000,15000,30000,40000,50000,70000,90000,120000,150000,200000};

	public static List<int> carSideGunUpgradePrice = new List<int>(){5000,15000,30000,40000,50000,70000,90000,120000,150000,200000};

	public static Vector3 playerCarPositionUtiltiy = new Vector3(0,-3,0);

	public static List<bool> enemySpawnPointLock = new List<bool>{};

	public static int enemyHealth;

	public static int currentThresholdNo;

	public static bool powerMissileSpawnerEnabled;

	public static bool playerCarFireEnabled;

	public static float playerCarHealthUtility;

	public static float playerCarTotalHealthUtitility;

	//for drone
	public static int playerCarDrone;

	public static int playerCashEarnedInGameUtility;

	public static int totalEnemyGenerated;

	public static int totalEnemyDestroyed;

}
