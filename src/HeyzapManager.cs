using UnityEngine;

/// <summary>
/// Stand-in for the game's ad network, which is not rebuilt here: it prints the ad it would show,
/// counts a rewarded video as watched at once and pays the reward that Data.adId names.
/// </summary>
public class HeyzapManager : MonoBehaviour
{
    public ShopPopup shopPopup;
    public WinGamePopup winGamePopup;

    public void ShowInterstitial()
    {
        System.Console.WriteLine("[ad] interstitial");
    }

    /// <summary>
    /// Returns whether a video could be shown.
    /// </summary>
    public bool ShowRewardedVideo()
    {
        System.Console.WriteLine("[ad] rewarded video");
        VideoWatched();
        return true;
    }

    void VideoWatched()
    {
        if (Data.adId == AdId.FREE_GIFT)
            shopPopup.VideoAdShown();
        else if (Data.adId == AdId.DOUBLE_CASH)
            winGamePopup.VideoAdShown();
    }
}
