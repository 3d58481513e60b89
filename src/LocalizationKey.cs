/// <summary>
/// Collects the game's text keys as static string fields, grouped by screen or feature:
/// notifications, daily reward and menu labels, upgrades, music, social rewards, shop offers,
/// fortune, shades, results, lose dialogue and car dialogue. Each field holds a lowercase
/// snake_case key, and most match their field name in lower case. The fields are static but neither
/// const nor readonly, so any code can reassign them at runtime, and every later read sees the new
/// value. Nothing here is computed; the class only names the key strings so callers don't repeat
/// the literals.
/// </summary>
public static class LocalizationKey
{
    public static string CHECK_INTERNET_CONNECTION = "check_internet_connection";
    public static string NAME_OF_NOTIFICATION = "name_of_notification";
    /// <summary>
    /// The numbered sets here and below (notification, upgrade, shop, shade and dialogue) are
    /// separate fields numbered 1 to 5, with no array, so code that picks one by number has to map
    /// the number to a field itself.
    /// </summary>
    public static string NOTIFICATION_1 = "notification_1";
    public static string NOTIFICATION_2 = "notification_2";
    public static string NOTIFICATION_3 = "notification_3";
    public static string NOTIFICATION_4 = "notification_4";
    public static string NOTIFICATION_5 = "notification_5";

    public static string DAILY_REWARD = "daily_reward";
    public static string DAY = "day";
    public static string CLAIM = "claim";
    public static string LANGUAGE = "language";
    public static string SOCIAL = "social";
    public static string FORTUNE = "fortune";
    public static string SHOP = "shop";
    public static string MORE_GAMES = "more_games";
    
    public static string UPGRADE_DIALOGUE_1 = "upgrade_dialogue_1";
    public static string UPGRADE_DIALOGUE_2 = "upgrade_dialogue_2";
    public static string UPGRADE_DIALOGUE_3 = "upgrade_dialogue_3";
    public static string UPGRADE_DIALOGUE_4 = "upgrade_dialogue_4";
    public static string UPGRADE_DIALOGUE_5 = "upgrade_dialogue_5";
    public static string UPGRADE_POWERS = "upgrade_powers";
    public static string HEALTH = "health";
    public static string MACHINE_GUN = "machine_gun";
    public static string ARM_GUN = "arm_gun";

    public static string PLAY = "play";
    public static string REPEAT = "repeat";
    public static string UNLOCK = "unlock";
    /// <summary>
    /// The only array: MUSIC_TRACKS[0] is "music_1", so track n sits at index n - 1 and indices 0
    /// to 4 are valid. Because it is a shared static array, its elements can also be changed in
    /// place by any caller.
    /// </summary>
    public static string[] MUSIC_TRACKS = new[] { "music_1", "music_2", "music_3", "music_4", "music_5" };

    public static string YEAH = "yeah";
    public static string SHARE_SHARE = "share_share";
    public static string RATE_RATE = "rate_ratera";
    public static string LATER = "later";
    public static string CLAIMED = "claimed";
    public static string SUBSCRIBE_REWARD = "subscribe_reward";
    public static string LIKE_REWARD = "like_reward";
    public static string SHARE_REWARD = "share_reward";
    public static string RATE_REWARD = "rate_reward";

    public static string SHOP_DIALOGUE_1 = "shop_dialogue_1";
    public static string SHOP_DIALOGUE_2 = "shop_dialogue_2";
    public static string SHOP_DIALOGUE_3 = "shop_dialogue_3";
    public static string SHOP_DIALOGUE_4 = "shop_dialogue_4";
    public static string SHOP_DIALOGUE_5 = "shop_dialogue_5";
    public static string ALREADY_PURCHASED = "already_purchased";
    public static string NO_ADS = "no_ads";
    public static string MEGA_OFFER = "mega_offer";
    public static string ROYAL_OFFER = "royal_offer";
    public static string SALE = "sale";
    public static string ROYAL_SALE = "royal_sale";
    public static string ONE_TIME_OFFER = "one_time_offer";
    public static string RESTORE_PURCHASES = "restore_purchases";

    /// <summary>
    /// Here the field name and key differ: FORTUNE_CHANCE holds "chance_chance", so a search for
    /// the key text will not turn up the field name.
    /// </summary>
    public static string FORTUNE_CHANCE = "chance_chance";
    public static string FORTUNE_DESCRIPTION = "fortune_description";

    public static string COMPLETE_PREV_SHADE = "complete_prev_shade";
    public static string COMPLETE_PREV_LEVEL = "complete_prev_level";
    public static string CLICK_TO_PLAY = "click_to_play";

    /// <summary>
    /// SHADE_1 to SHADE_5 are separate from SHADE_DIALOGUE_1 to SHADE_DIALOGUE_5 below, though both
    /// sets count 1 to 5.
    /// </summary>
    public static string SHADE_1 = "shade_1";
    public static string SHADE_2 = "shade_2";
    public static string SHADE_3 = "shade_3";
    public static string SHADE_4 = "shade_4";
    public static string SHADE_5 = "shade_5";
    public static string VS = "vs";

    public static string SHADE_DIALOGUE_1 = "shade_dialogue_1";
    public static string SHADE_DIALOGUE_2 = "shade_dialogue_2";
    public static string SHADE_DIALOGUE_3 = "shade_dialogue_3";
    public static string SHADE_DIALOGUE_4 = "shade_dialogue_4";
    public static string SHADE_DIALOGUE_5 = "shade_dialogue_5";

    public static string PROGRESS = "progress";
    public static string WIN = "win";
    public static string GAME_CASH = "game_cash";
    public static string LEVEL_COMPLETED = "level_completed";
    public static string HEALTH_70 = "health_70";
    public static string ENEMY_DESTROYED_90 = "enemy_destroyed_90";

    public static string SHADE_BONUS = "shade_bonus";
    public static string TOTAL = "total";
    public static string DOUBLE_CASH = "double_cash";

    /// <summary>
    /// This set has no LOSE_DIALOGUE_1: it runs 11, 12, 13, then 2 to 5, seven fields in all, and
    /// each key matches its field name in lower case.
    /// </summary>
    public static string LOSE_DIALOGUE_11 = "lose_dialogue_11";
    public static string LOSE_DIALOGUE_12 = "lose_dialogue_12";
    public static string LOSE_DIALOGUE_13 = "lose_dialogue_13";
    public static string LOSE_DIALOGUE_2 = "lose_dialogue_2";
    public static string LOSE_DIALOGUE_3 = "lose_dialogue_3";
    public static string LOSE_DIALOGUE_4 = "lose_dialogue_4";
    public static string LOSE_DIALOGUE_5 = "lose_dialogue_5";

    public static string REVENGE = "revenge";
    public static string HOLD_TO_PLAY = "hold_to_play";

    public static string PLAYER_CAR_DIALOGUE_1 = "player_car_dialogue_1";
    public static string PLAYER_CAR_DIALOGUE_2 = "player_car_dialogue_2";
    public static string PLAYER_CAR_DIALOGUE_3 = "player_car_dialogue_3";
    public static string PLAYER_CAR_DIALOGUE_4 = "player_car_dialogue_4";
    public static string PLAYER_CAR_DIALOGUE_5 = "player_car_dialogue_5";

    public static string ENEMY_CAR_DIALOGUE_1 = "enemy_car_dialogue_1";
    public static string ENEMY_CAR_DIALOGUE_2 = "enemy_car_dialogue_2";
    public static string ENEMY_CAR_DIALOGUE_3 = "enemy_car_dialogue_3";
    public static string ENEMY_CAR_DIALOGUE_4 = "enemy_car_dialogue_4";
    public static string ENEMY_CAR_DIALOGUE_5 = "enemy_car_dialogue_5";

    public static string ENEMY_DESTROY_DIALOGUE_1 = "enemy_destroy_dialogue_1";
    public static string ENEMY_DESTROY_DIALOGUE_2 = "enemy_destroy_dialogue_2";
    public static string ENEMY_DESTROY_DIALOGUE_3 = "enemy_destroy_dialogue_3";
    public static string ENEMY_DESTROY_DIALOGUE_4 = "enemy_destroy_dialogue_4";
    public static string ENEMY_DESTROY_DIALOGUE_5 = "enemy_destroy_dialogue_5";
    /// <summary>
    /// Follows the five numbered entries as a sixth key with no number.
    /// </summary>
    public static string ENEMY_DESTROY_DIALOGUE_FINAL = "enemy_destroy_dialogue_final";
}
