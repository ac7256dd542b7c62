using System;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public enum AdType { Banner, Interstitial }
    public enum PeriodType { Week }

    public static AdsManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    // The ad type stays off until the saved date, e.g. under BannerAdsOffUntil.
    public void DisableAds(AdType type, PeriodType period)
    {
        PlayerPrefs.SetString(type + "AdsOffUntil", DateTime.Now.AddDays(7).ToString("o"));
    }
}
