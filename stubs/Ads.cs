// Stand-in for the ad network: ads are on and an ad is loaded; an interstitial is printed when shown.
using System;

public static class Ads
{
    public static bool open = true;
    public static bool loaded = true;

    public static void showInterstitial(string id)
    {
        Console.WriteLine("[interstitial ad " + id + "]");
    }
}
