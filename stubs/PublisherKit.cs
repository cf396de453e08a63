// Stand-in for the publisher's kit: its more-games page and interstitial ads are services that
// can't be had here, so they only print that they were asked for; the scene switch is real.
using System;
using UnityEngine.SceneManagement;

public static class JalmevanAPI
{
    public static void ShowMoreGames()
    {
        Console.WriteLine("[kit] the more-games page was asked for");
    }
}

public static class SceneSwitchR
{
    public static void To(string sceneName, bool showAd)
    {
        if (showAd)
        {
            Console.WriteLine("[kit] an interstitial ad was shown");
        }
        SceneManager.LoadScene(sceneName);
    }
}
