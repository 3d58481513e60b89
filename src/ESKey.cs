/*
 * Defines string keys, most of which spell the name of a matching Data field, such as
 * carHealthPower. The fields are static but not readonly, so an assignment anywhere changes the
 * key every later reader sees.
 */
using UnityEngine;

public static class ESKey
{

	public static string CAR_HEALTH_POWER = "carHealthPower";

	public static string CAR_FRONT_GUN_POWER = "carFrontGunPower";

	public static string CAR_SIDE_GUN_POWER = "carSideGunPower";

	public static string GAME_START_COUNT = "gameStartCount";

	/// <summary>
	/// Holds the same string as EventName.LANGUAGE. The two are separate fields, so reassigning one
	/// does not change the other.
	/// </summary>
	public static string LANGUAGE = "language";

	/// <summary>
	/// Unlike most keys here, musicLocks has no Data field of the same name.
	/// </summary>
	public static string MUSIC_LOCKS = "musicLocks";

	public static string CURRENCY_1 = "currency1";

	public static string CURRENCY_2 = "currency2";

	public static string ADS_BUY = "adsBuy";

	public static string MUSIC_BUY = "musicBuy";

	public static string ROYAL_PACK_BUY = "royalPackBuy";

	public static string INSTAGRAM_STATUS = "instagramStatus";
	
	public static string FACEBOOK_STATUS = "facebookStatus";
	
	public static string SHARE_STATUS = "shareStatus";
	
	public static string RATE_STATUS = "rateStatus";

	public static string LEVEL_LOCK_ARRAY = "levelLockArray";

	public static string LEVEL_STARS_ARRAY = "levelStarsArray";

	public static string TOTAL_STARS_WINS = "totalStarsWin";
}
