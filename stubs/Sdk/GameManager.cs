// Stand-in for the ad, store and leaderboard SDK: each call prints what was asked, store and web
// links go through Application.OpenURL, and no rewarded ad is ever available.
using System;
using UnityEngine;

public static class GameManager
{
    static string package;
    static GameInterface callbacks;

    /// <summary>
    /// Whether a rewarded ad can be shown; the stand-in has none, only a test may set it.
    /// </summary>
    public static bool rewardedAdReady;

    internal static void SetCallbacks(GameInterface game)
    {
        callbacks = game;
    }

    public static void SetPackage(string name)
    {
        package = name;
        Console.WriteLine("SDK SetPackage " + name);
    }

    public static void GameStart() { Console.WriteLine("SDK GameStart"); }
    public static void GamePause() { Console.WriteLine("SDK GamePause"); }
    public static void LoadGame() { Console.WriteLine("SDK LoadGame"); }
    public static void ExitGame() { Console.WriteLine("SDK ExitGame"); }
    public static void ExitMenu() { Console.WriteLine("SDK ExitMenu"); }
    public static void ShareOther() { Console.WriteLine("SDK ShareOther " + package); }

    public static void RateGame()
    {
        Console.WriteLine("SDK RateGame " + package);
        Application.OpenURL("market://details?id=" + package);
    }

    public static void MoreGame()
    {
        Console.WriteLine("SDK MoreGame");
        Application.OpenURL("market://search?q=" + package);
    }

    public static void OpenDownload(string storeId)
    {
        Console.WriteLine("SDK OpenDownload " + storeId);
        Application.OpenURL("market://details?id=" + storeId);
    }

    public static void ShowAchievementsRequested(int score)
    {
        Console.WriteLine("SDK ShowAchievementsRequested score " + score);
    }

    public static void ShowLeaderboardsRequested(int score, int board)
    {
        Console.WriteLine("SDK ShowLeaderboardsRequested score " + score + " board " + board);
    }

    public static void GetFreeCoint()
    {
        Console.WriteLine("SDK GetFreeCoint: rewarded ad requested");
        if (!rewardedAdReady)
        {
            Console.WriteLine("SDK GetFreeCoint: no ad available");
            return;
        }
        callbacks.OnRewardedAdFinished();
    }
}

/// <summary>
/// The SDK's callback type: the game hands in its own implementation.
/// </summary>
public abstract class GameInterface
{
    public void SetInterface(GameInterface game)
    {
        GameManager.SetCallbacks(game);
    }

    public abstract void OnRewardedAdFinished();
}
