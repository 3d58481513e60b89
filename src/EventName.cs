/*
 * Collects string names for events, grouped by feature: notification launch and daily reward,
 * language choice, shop, social prompts, spinner, car upgrades, music player, level selection, and
 * the win and lose screens. Every field is public static and not readonly, so any code can
 * reassign a value and later readers see the new one. Many groups build their names from a base
 * name plus suffixed variants, and several groups line up by name with flags and values kept in
 * Data.
 */
using UnityEngine;

public static class EventName
{

	////// Notification Launch
	public static string NOTIFICATION_LAUNCH = "notification_launch";

	////// Claim Daily Reward
	public static string CLAIM_DAILY_REWARD = "claim_daily_reward";
	
	////// Daily Reward No
	public static string DAILY_REWARD_NO = "daily_reward_no";

	////// Languages
	public static string LANGUAGE = "language";

	/// <summary>
	/// Each language value is the lowercase language name, with an underscore between words.
	/// Thirteen languages are listed.
	/// </summary>
	public static string ENGLISH = "english";

	public static string ARABIC = "arabic";

	public static string GERMAN = "german";

	public static string SPANISH = "spanish";

	public static string FRENCH = "french";
	
	public static string ITALIAN = "italian";
	
	public static string PORTUGUESE = "portuguese";
	
	/// <summary>
	/// Simplified and traditional Chinese are two distinct values, not one shared chinese entry.
	/// </summary>
	public static string CHINESE_SIMPLIFIED = "chinese_simplified";
	
	public static string CHINESE_TRADITIONAL = "chinese_traditional";
	
	public static string RUSSIAN = "russian";
	
	public static string KOREAN = "korean";
	
	public static string JAPANESE = "japanese";
	
	public static string TURKISH = "turkish";

	//////////////////////////////////////////Store

	//show currency_1_Plus
	public static string CURRENCY_1_PLUS = "currency_1_Plus";

	//show currency_2_Plus
	public static string CURRENCY_2_PLUS = "currency_2_Plus";

	//show store
	public static string SHOP = "shop";
	/// <summary>
	/// Shop values start with shop_. Most purchasable items come in pairs: a base name and the same
	/// name plus _bought, for example shop_no_ads and shop_no_ads_bought.
	/// </summary>
	public static string SHOP_SHOW = "shop_show";
	public static string SHOP_VIDEO = "shop_video";
	/// <summary>
	/// The video entries extend shop_video with the suffixes _available and _completed.
	/// </summary>
	public static string SHOP_VIDEO_AVAILABLE = "shop_video_available";
	public static string SHOP_VIDEO_COMPLETED = "shop_video_completed";
	public static string SHOP_NO_ADS = "shop_no_ads";
	public static string SHOP_NO_ADS_BOUGHT = "shop_no_ads_bought";
	/// <summary>
	/// Currency packs are told apart only by the number 1 or 2 in the name, matching Data.currency1
	/// and Data.currency2 by number.
	/// </summary>
	public static string SHOP_CURRENCY_1_PACK = "shop_currency_1_pack";
	public static string SHOP_CURRENCY_1_PACK_BOUGHT = "shop_currency_1_pack_bought";
	public static string SHOP_CURRENCY_2_PACK = "shop_currency_2_pack";
	public static string SHOP_CURRENCY_2_PACK_BOUGHT = "shop_currency_2_pack_bought";
	public static string SHOP_MUSIC_PACK = "shop_music_pack";
	public static string SHOP_MUSIC_PACK_BOUGHT = "shop_music_pack_bought";
	public static string SHOP_MEGA_PACK = "shop_mega_pack";
	public static string SHOP_MEGA_PACK_BOUGHT = "shop_mega_pack_bought";
	public static string SHOP_ROYAL_PACK = "shop_royal_pack";
	public static string SHOP_ROYAL_PACK_BOUGHT = "shop_royal_pack_bought";
	/// <summary>
	/// Restore names cover only three items: no ads, music pack and royal pack. These are the same
	/// three items as the adsBuy, musicBuy and royalPackBuy flags in Data.
	/// </summary>
	public static string SHOP_RESTORE = "shop_restore";
	public static string SHOP_RESTORE_NO_ADS = "shop_restore_no_ads";
	public static string SHOP_RESTORE_MUSIC_PACK = "shop_restore_music_pack";
	public static string SHOP_RESTORE_ROYAL_PACK = "shop_restore_royal_pack";

	//////////////////////////////////////////Social
	public static string SOCIAL = "social";

	//show instagram
	public static string SOCIAL_INSTAGRAM = "social_instagram";
	/// <summary>
	/// Each social channel has the same four variants: _show, _yea, _later and _cross appended to
	/// its base name.
	/// </summary>
	public static string SOCIAL_INSTAGRAM_SHOW = "social_instagram_show";
	public static string SOCIAL_INSTAGRAM_YEA = "social_instagram_yea";
	public static string SOCIAL_INSTAGRAM_LATER = "social_instagram_later";
	public static string SOCIAL_INSTAGRAM_CROSS = "social_instagram_cross";

	//show facebook
	public static string SOCIAL_FACEBOOK = "social_facebook";
	/// <summary>
	/// Uses the same four suffixes as the Instagram group, on the social_facebook base name.
	/// </summary>
	public static string SOCIAL_FACEBOOK_SHOW = "social_facebook_show";
	public static string SOCIAL_FACEBOOK_YEA = "social_facebook_yea";
	public static string SOCIAL_FACEBOOK_LATER = "social_facebook_later";
	public static string SOCIAL_FACEBOOK_CROSS = "social_facebook_cross";
	

	//show share
	public static string SOCIAL_SHARE = "social_share";
	/// <summary>
	/// Uses the same four suffixes on the social_share base name.
	/// </summary>
	public static string SOCIAL_SHARE_SHOW = "social_share_show";
	public static string SOCIAL_SHARE_YEA = "social_share_yea";
	public static string SOCIAL_SHARE_LATER = "social_share_later";
	public static string SOCIAL_SHARE_CROSS = "social_share_cross";

	//show rate
	public static string SOCIAL_RATE = "social_rate";
	/// <summary>
	/// Uses the same four suffixes on social_rate. These four social groups match the
	/// instagramStatus, facebookStatus, shareStatus and rateStatus flags in Data by name.
	/// </summary>
	public static string SOCIAL_RATE_SHOW = "social_rate_show";
	public static string SOCIAL_RATE_YEA = "social_rate_yea";
	public static string SOCIAL_RATE_LATER = "social_rate_later";
	public static string SOCIAL_RATE_CROSS = "social_rate_cross";

	//show more games
	public static string MORE_GAMES = "more_games";


	//////////////////////////////////////////Spinner

	//show spinner 
	public static string SPINNER = "spinner";
	/// <summary>
	/// The spinner names cover a rewarded outcome, two packs for each of the two currencies, a
	/// music pack and a yea choice.
	/// </summary>
	public static string SPINNER_REWARDED = "spinner_rewarded";
	public static string SPINNER_CURRENCY1_PACK1 = "spinner_currency_1_pack_1";
	public static string SPINNER_CURRENCY2_PACK1 = "spinenr_currency_2_pack_1";
	public static string SPINNER_CURRENCY1_PACK2 = "spinner_currency_1_pack_2";
	public static string SPINNER_CURRENCY2_PACK2 = "spinner_currency_2_pack_2";
	public static string SPINNER_MUSIC_PACK = "spinner_music_pack";
	public static string SPINNER_YEA = "spinner_yea";



	//////////////////////////////////////////Car

	//show health upgrade
	public static string HEALTH_UPGRADE = "health_upgrade";
	/// <summary>
	/// Each car upgrade group has a base name plus _success and _complete variants. The three
	/// groups line up by name with Data's carHealthPower, carFrontGunPower and carSideGunPower and
	/// their three price lists.
	/// </summary>
	public static string HEALTH_UPGRADE_SUCCESS = "health_upgrade_success";
	public static string HEALTH_UPGRADE_COMPLETE = "health_upgrade_complete";

	//show front gun upgrade
	public static string FRONT_GUN_UPGRADE = "front_gun_upgrade";
	/// <summary>
	/// Uses the same two suffixes as the health group, on the front_gun_upgrade base name.
	/// </summary>
	public static string FRONT_GUN_UPGRADE_SUCCESS = "front_gun_upgrade_success";
	public static string FRONT_GUN_UPGRADE_COMPLETE = "front_gun_upgrade_complete";

	//show side gun upgrade
	public static string SIDE_GUN_UPGRADE = "side_gun_upgrade";
	/// <summary>
	/// Uses the same two suffixes on the side_gun_upgrade base name.
	/// </summary>
	public static string SIDE_GUN_UPGRADE_SUCCESS = "side_gun_upgrade_success";
	public static string SIDE_GUN_UPGRADE_COMPLETE = "side_gun_upgrade_complete";

	//////////////////////////////////////////Music

	//show music prev
	public static string MUSIC_PREV = "music_prev";

	//show music play
	public static string MUSIC_PLAY = "music_play";
	
	//show music pause
	public static string MUSIC_PAUSE = "music_pause";

	//show music next
	public static string MUSIC_NEXT = "music_next";

	//show music repeat
	public static string Music_REPEAT = "music_repeat";

	//show music non repeat
	public static string MUSIC_NON_REPEAT = "music_non_repeat";

	//show music unlock
	public static string MUSIC_UNLOCK = "music_unlock";

	//////////////////////////////////////////LEVEL

	//show level play
	public static string PLAY = "play";
	
	//show level play power not upgraded
	public static string PLAY_POWER_NOT_UPGRADED = "play_power_not_upgraded";

	//show chapter click
	public static string CHAPTER_CLICK = "chapter_click";

	//show level click
	public static string LEVEL_CLICK = "level_click";



	//////////////////////////////////////////WIN
	public static string WIN_SCREEN = "win_screen";

	//show win main menu
	public static string WIN_MAIN_MENU = "win_main_menu";

	//show win restart
	public static string WIN_RESTART = "win_restart";

	//show win double
	public static string WIN_DOUBLE = "win_double";
	/// <summary>
	/// The double option has three outcome names, one each for available, not available and
	/// completed.
	/// </summary>
	public static string WIN_DOUBLE_AVAILABLE = "win_double_available";
	public static string WIN_DOUBLE_NOT_AVAILABLE = "win_double_not_available";
	public static string WIN_DOUBLE_COMPLETED = "win_double_completed";

	//show win next level
	public static string WIN_NEXT_LEVEL = "win_next_level";

	//////////////////////////////////////////LOSE
	public static string LOSE_SCREEN = "lose_screen";

	//show lose main menu
	public static string LOSE_MAIN_MENU = "lose_main_menu";
	
	//show lose restart
	public static string LOSE_RESTART = "lose_restart";

	//show lose revenge success
	public static string LOSE_REVENGE_SUCCESS = "lose_revenge_success";

	//show lose revenge not enough currency
	public static string LOSE_REVENGE_NOT_ENOUGH_CURRENCY = "lose_revenge_not_enough_currency";
}
