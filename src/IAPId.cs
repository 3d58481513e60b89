/// <summary>
/// Six mutable static integer ids, 0 through 5, one per purchasable pack.
/// </summary>
public static class IAPId
{
    public static int NO_ADS_ID = 0;
    public static int CURRENCY_1_PACK_ID = 1;
    public static int CURRENCY_2_PACK_ID = 2;
    public static int MUSIC_PACK_ID = 3;
    public static int MEGA_PACK_ID = 4;
    public static int ROYAL_PACK_ID = 5;
}
