// Stand-in for the native plugin that JCBridge talks to (ads, leaderboards, achievements): once a
// frame it reads JCBridge's request fields, prints each new request and clears the flag it answered.
// Compiled into start, beside JCBridge.
using System;

public static class NativePlugin
{
    public static void Poll()
    {
        if (JCBridge.interstitialLaunch) { JCBridge.interstitialLaunch = false; Console.WriteLine("native: interstitial ad"); }
        if (JCBridge.achLaunch) { JCBridge.achLaunch = false; Console.WriteLine("native: achievements"); }
        if (JCBridge.lbLaunch)
        {
            JCBridge.lbLaunch = false;
            Console.WriteLine($"native: leaderboards (leaderboard {JCBridge.lbNumber}, score {JCBridge.lbScore})");
        }
    }
}
