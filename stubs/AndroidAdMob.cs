// Stand-in for the Android AdMob plug-in: it shows no ad, and writes what it is asked to do.
using System;
using UnityEngine;

public class SA_Singleton<T> where T : new()
{
    public static readonly T instance = new T();
}

public enum GADBannerSize { BANNER }

public class GoogleMobileAdBanner
{
    public TextAnchor anchor;
    public GADBannerSize size;
    public void Show() => Console.WriteLine("banner shown: " + size + " at " + anchor);
}

public class AndroidAdMobController
{
    string interstitialUnitId;
    public void Init(string bannerUnitId) => Console.WriteLine("banner unit id " + bannerUnitId);
    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) =>
        new GoogleMobileAdBanner { anchor = anchor, size = size };
    public void SetInterstisialsUnitID(string unitId) => interstitialUnitId = unitId;
    public void StartInterstitialAd() => Console.WriteLine("interstitial started: " + interstitialUnitId);
}
