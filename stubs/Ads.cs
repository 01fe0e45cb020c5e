// Stand-in for the ad service: it shows no ad and only logs which ad was asked for.
using UnityEngine;

public class Ads
{
    public static Ads instance = new Ads();

    public void ShowRewardedAd()
    {
        Debug.Log("ad asked: rewarded");
    }

    public void ShowAdmobInterstitialAd()
    {
        Debug.Log("ad asked: interstitial");
    }
}
