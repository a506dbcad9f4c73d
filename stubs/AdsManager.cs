// Stand-in for the ad plug-in, as ad services are not rebuilt here: no ad is shown, each call only
// prints which ad it would hide or show.
using System;

public class AdsManager
{
    public static AdsManager Instance = new AdsManager();

    public void HideAdmobLargeBannerAtBottomLeft()
    {
        Console.WriteLine("Ad: hide large banner at bottom left");
    }

    public void HideAdmobLargeBannerAtBottomRight()
    {
        Console.WriteLine("Ad: hide large banner at bottom right");
    }

    public void ShowBackPressAds(AdsTypeAndDefaultSetting type)
    {
        Console.WriteLine("Ad: show back-press ad, " + type);
    }
}

public enum AdsTypeAndDefaultSetting
{
    LevelSelectionBack
}
