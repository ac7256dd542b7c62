/*
 * Drives the console program under xUnit: each test writes PlayerPrefs.txt, reloads the scene,
 * runs commands and matches the printed state, often continuing on that same scene with
 * Program.Run.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PaidBilling : Billing
{
    public override bool Purchase(string productId) => true;
}

public class JobTests
{
    /// <summary>
    /// saved is the whole prefs file, one key=value per line, for example "Gold=450".
    /// </summary>
    private static string Run(string saved, params string[] commands)
    {
        File.WriteAllText("PlayerPrefs.txt", saved);
        // Resets the static billing, which ShopPurchaseRewards swaps for PaidBilling.
        Billing.Instance = new();
        Program.Load();
        foreach (var command in commands) Program.Run(command);
        return Program.State();
    }

    /// <summary>
    /// Captures Console output, Debug.Log included, from the action.
    /// </summary>
    private static string Log(Action action)
    {
        var log = new StringWriter();
        Console.SetOut(log);
        action();
        return log.ToString();
    }

    [Fact]
    public void WindowComesToFrontAndCloses()
    {
        // Two windows are expected to add canvases 6 and 7, and close to drop the last.
        Assert.Contains("canvases 5 6 7,", Run("", "window", "window"));
        Assert.Contains("canvases 5 6,", Program.Run("close"));
    }

    [Fact]
    public void TraderAndSavedStockAtStart()
    {
        Assert.Matches("trader shown.*pills 2", Run("PillsTraiderEnabled=1\nPillsNumbers=2"));
        Assert.True(Object.FindObjectsOfType<MiniMapMark>().Single().target.gameObject.activeSelf);
        // A negative saved count is expected to be written back as 0.
        Assert.Contains("trader hidden", Run("PillsTraiderEnabled=0\nPillsNumbers=-3"));
        Assert.Contains("PillsNumbers=0", File.ReadAllText("PlayerPrefs.txt"));

        // With the trade trigger unset, the check should log and still show the count.
        typeof(PillsController).GetField("_pillsTradeTrigger", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(PillsController.Instance, null);
        PlayerPrefs.SetInt("PillsNumbers", 4);
        Assert.Contains("link null", Log(PillsController.Instance.CheckPillsTraider));
        Assert.Contains("pills 4", Program.State());
    }

    [Fact]
    public void BuyPillForGold()
    {
        // 450 falling to 250 means a pill costs 200; with 199 the info text is still shown after
        // 49 frames and gone after 50.
        Assert.Matches("gold 250,.*pills 1", Run("Gold=450", "buy"));
        Assert.Equal(1, PlayerPrefs.GetInt("PillsNumbers"));
        Assert.Matches("gold 199,.*pills 0, info Not enough gold!", Run("Gold=199", "buy", "wait 4.9"));
        Assert.DoesNotContain("info", Program.Run("wait 0.1"));
    }

    [Fact]
    public void UsePillForAMinute()
    {
        // The second use while one is active should neither spend a pill nor raise 1.2 further.
        Assert.Matches("maxima 1.2 1.2 1.2 1.2, flying True, head 1,.*pills 1", Run("PillsNumbers=2", "use", "use"));
        Assert.Equal(1, PlayerPrefs.GetInt("PillsNumbers"));
        Assert.Contains("timer 59", Program.Run("wait 0.1"));
        Assert.Contains("head 2,", Program.Run("wait 1"));
        // After about a minute the boosts end; pills ends the output, so the timer text is hidden.
        Assert.Matches("maxima 1 1 1 1, flying False.*pills 1$", Program.Run("wait 59.2"));
        Assert.Contains("head 1,", Program.Run("wait 1.1"));
        Assert.Contains("maxima 1.2 1.2 1.2 1.2, flying True", Program.Run("use"));
        Assert.Contains("maxima 1 1 1 1, flying False", Run("", "use"));
    }

    [Fact]
    public void ShopPurchaseRewards()
    {
        Assert.Contains("gold 10,", Run("Gold=10", "shop Gold1 100"));
        Billing.Instance = new PaidBilling();
        Assert.Contains("bought 100 Gold3. Current count of Gold3 - 100", Log(() => Program.Run("shop Gold3 100")));
        foreach (var ad in new[] { "Banner", "Interstitial" })
        {
            Program.Run("shop Remove" + ad + "AdsWeek 1");
            Assert.StartsWith(DateTime.Now.AddDays(7).ToString("yyyy-MM-ddTHH"), PlayerPrefs.GetString(ad + "AdsOffUntil"));
        }
        // Gold3 added its 100; other ids and a deactivated listener add nothing.
        Assert.Contains("gold 110,", Program.Run("shop Other 5"));
        Object.FindObjectsOfType<ShopListener>().Single().gameObject.SetActive(false);
        Assert.Contains("gold 110,", Program.Run("shop Gold1 100"));
    }
}
