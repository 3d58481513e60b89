/// <summary>
/// Which reward a watched video pays; set in Data.adId before the video is asked for.
/// </summary>
public enum AdId
{
    FREE_GIFT,
    DOUBLE_CASH
}
