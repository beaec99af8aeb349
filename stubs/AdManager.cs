// Stand-in for the ad service: no ad network here, so each request prints which ad would be shown.
using System;

public class AdManager
{
    public static AdManager instence = new AdManager();

    public void InitialAds() => Console.WriteLine("ads: initialised");

    public void ShowInterstitial() => Console.WriteLine("ad: interstitial");

    public void ShowUnityAd() => Console.WriteLine("ad: Unity ad");

    public void ShowChartBoost() => Console.WriteLine("ad: Chartboost");
}
