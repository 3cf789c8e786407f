// Stand-in for the ad networks, the analytics service (UMeng) and the store's own pages (about the game,
// more games, Facebook), all outside code: nothing is shown or sent; each request prints one line.
using UnityEngine;

public static class Ads
{
    /// <summary>An ad or a store page is asked for; nothing is shown.</summary>
    public static void Show(string what)
    {
        Engine.Out("ads: show " + what);
    }
}

public static class Analytics
{
    /// <summary>An analytics event (buy or use an item, its count and price); nothing is sent.</summary>
    public static void Event(string kind, string item, string count, string price)
    {
        Engine.Out("analytics: " + kind + " " + item + " x" + count + " price " + price);
    }
}
