/// <summary>
/// Loads and saves the Data fields, each under the ESKey that spells its name. A Load reads the
/// saved value over the current one when the key exists, and otherwise saves the current value so
/// the key exists from then on.
/// </summary>
public static class DataService
{
	/// <summary>
	/// Counts launches: the first launch saves 1, each later one saves the loaded count plus one.
	/// </summary>
	public static void LoadGameStartCount()
	{
		if (ES3.KeyExists(ESKey.GAME_START_COUNT))
		{
			Data.gameStartCount = ES3.Load<int>(ESKey.GAME_START_COUNT, Data.gameStartCount) + 1;
		}
		ES3.Save<int>(ESKey.GAME_START_COUNT, Data.gameStartCount);
	}

	public static void LoadLanguage()
	{
		if (ES3.KeyExists(ESKey.LANGUAGE))
			Data.languageNo = ES3.Load<int>(ESKey.LANGUAGE, Data.languageNo);
		else
			SaveLanguage();
	}

	public static void SaveLanguage()
	{
		ES3.Save<int>(ESKey.LANGUAGE, Data.languageNo);
	}

	public static void LoadCurrency1()
	{
		if (ES3.KeyExists(ESKey.CURRENCY_1))
			Data.currency1 = ES3.Load<int>(ESKey.CURRENCY_1, Data.currency1);
		else
			SaveCurrency1();
	}

	public static void SaveCurrency1()
	{
		ES3.Save<int>(ESKey.CURRENCY_1, Data.currency1);
	}

	public static void LoadCurrency2()
	{
		if (ES3.KeyExists(ESKey.CURRENCY_2))
			Data.currency2 = ES3.Load<int>(ESKey.CURRENCY_2, Data.currency2);
		else
			SaveCurrency2();
	}

	public static void SaveCurrency2()
	{
		ES3.Save<int>(ESKey.CURRENCY_2, Data.currency2);
	}

	/// <summary>
	/// With nothing saved yet only the first level is open.
	/// </summary>
	public static void LoadLevelLockArray()
	{
		if (ES3.KeyExists(ESKey.LEVEL_LOCK_ARRAY))
		{
			Data.levelLockArray = ES3.Load<bool[]>(ESKey.LEVEL_LOCK_ARRAY, Data.levelLockArray);
		}
		else
		{
			for (int i = 0; i < Data.levelLockArray.Length; i++)
				Data.levelLockArray[i] = i != 0;
			SaveLevelLockArray();
		}
	}

	public static void SaveLevelLockArray()
	{
		ES3.Save<bool[]>(ESKey.LEVEL_LOCK_ARRAY, Data.levelLockArray);
	}

	public static void LoadLevelStarsArray()
	{
		if (ES3.KeyExists(ESKey.LEVEL_STARS_ARRAY))
			Data.levelStarsArray = ES3.Load<int[]>(ESKey.LEVEL_STARS_ARRAY, Data.levelStarsArray);
		else
			SaveLevelStarsArray();
	}

	public static void SaveLevelStarsArray()
	{
		ES3.Save<int[]>(ESKey.LEVEL_STARS_ARRAY, Data.levelStarsArray);
	}

	public static void LoadTotalStarsWin()
	{
		if (ES3.KeyExists(ESKey.TOTAL_STARS_WINS))
			Data.totalStarsWin = ES3.Load<int>(ESKey.TOTAL_STARS_WINS, Data.totalStarsWin);
		else
			SaveTotalStarsWin();
	}

	public static void SaveTotalStarsWin()
	{
		ES3.Save<int>(ESKey.TOTAL_STARS_WINS, Data.totalStarsWin);
	}

	public static void LoadAdsBuy()
	{
		if (ES3.KeyExists(ESKey.ADS_BUY))
			Data.adsBuy = ES3.Load<bool>(ESKey.ADS_BUY, Data.adsBuy);
		else
			ES3.Save<bool>(ESKey.ADS_BUY, Data.adsBuy);
	}

	/// <summary>
	/// A purchase or a restore of ad removal: sets the flag and saves it.
	/// </summary>
	public static void SaveAdsBuy()
	{
		Data.adsBuy = true;
		ES3.Save<bool>(ESKey.ADS_BUY, Data.adsBuy);
	}

	public static void LoadMusicPackBuy()
	{
		if (ES3.KeyExists(ESKey.MUSIC_BUY))
			Data.musicBuy = ES3.Load<bool>(ESKey.MUSIC_BUY, Data.musicBuy);
		else
			ES3.Save<bool>(ESKey.MUSIC_BUY, Data.musicBuy);
	}

	public static void SaveMusicPackBuy()
	{
		Data.musicBuy = true;
		ES3.Save<bool>(ESKey.MUSIC_BUY, Data.musicBuy);
	}

	public static void LoadRoyalPackBuy()
	{
		if (ES3.KeyExists(ESKey.ROYAL_PACK_BUY))
			Data.royalPackBuy = ES3.Load<bool>(ESKey.ROYAL_PACK_BUY, Data.royalPackBuy);
		else
			ES3.Save<bool>(ESKey.ROYAL_PACK_BUY, Data.royalPackBuy);
	}

	public static void SaveRoyalPackBuy()
	{
		Data.royalPackBuy = true;
		ES3.Save<bool>(ESKey.ROYAL_PACK_BUY, Data.royalPackBuy);
	}

	public static void LoadCarHealthPower()
	{
		if (ES3.KeyExists(ESKey.CAR_HEALTH_POWER))
			Data.carHealthPower = ES3.Load<int>(ESKey.CAR_HEALTH_POWER, Data.carHealthPower);
		else
			SaveCarHealthPower();
	}

	public static void SaveCarHealthPower()
	{
		ES3.Save<int>(ESKey.CAR_HEALTH_POWER, Data.carHealthPower);
	}

	public static void LoadCarFrontGunPower()
	{
		if (ES3.KeyExists(ESKey.CAR_FRONT_GUN_POWER))
			Data.carFrontGunPower = ES3.Load<int>(ESKey.CAR_FRONT_GUN_POWER, Data.carFrontGunPower);
		else
			SaveCarFrontGunPower();
	}

	public static void SaveCarFrontGunPower()
	{
		ES3.Save<int>(ESKey.CAR_FRONT_GUN_POWER, Data.carFrontGunPower);
	}

	public static void LoadCarSideGunPower()
	{
		if (ES3.KeyExists(ESKey.CAR_SIDE_GUN_POWER))
			Data.carSideGunPower = ES3.Load<int>(ESKey.CAR_SIDE_GUN_POWER, Data.carSideGunPower);
		else
			SaveCarSideGunPower();
	}

	public static void SaveCarSideGunPower()
	{
		ES3.Save<int>(ESKey.CAR_SIDE_GUN_POWER, Data.carSideGunPower);
	}
}
