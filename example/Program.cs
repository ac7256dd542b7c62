// The start: plays the engine's part. It loads the scene as the engine would, plays the first
// frame, then runs one typed command a line and prints the state after each.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using ZalleTor.Extensions;
using Object = UnityEngine.Object;

/// <summary>
/// Makes BaseWindow's Close callable by the close command.
/// </summary>
public class Window : BaseWindow
{
    public void CloseWindow() => Close();
}

public static class Program
{
    public static void Main()
    {
        Load();
        Console.WriteLine(State());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // Bad numbers or missing arguments throw SystemExceptions, so only the message is
            // printed and reading goes on.
            try { Console.WriteLine(Run(line)); }
            catch (SystemException e) { Console.WriteLine(e.Message); }
        }
    }

    // Replaces the scene loaded before, as the engine does.
    public static void Load()
    {
        // Copies the list first, since Destroy removes each object from that list while it is
        // being walked.
        foreach (var old in GameObject.all.ToArray()) Object.Destroy(old);

        var hero = new GameObject("Hero");
        hero.AddComponent<CharParameters>();
        hero.AddComponent<ThirdPersonCharacter>();
        hero.AddComponent<Animator>().head = new GameObject("Head").transform;
        new GameObject("HUD").AddComponent<Canvas>().sortingOrder = 5;
        // Only the pills text starts active; Make hides the others, so they stay out of State
        // until they are shown.
        var pillsText = Make<Text>("Pills", true);
        pillsText.AddComponent<PillsInventoryButton>();
        var trigger = new GameObject("PillsTradeTrigger");
        trigger.SetActive(false);

        var pills = new GameObject("PillsController").AddComponent<PillsController>();
        // Sets the controller's private fields by name, as the scene would; its Start waits for
        // the frame below, so it sees these values.
        foreach (var (field, value) in new (string, object)[] {
            ("_timerUI", Make<Text>("Timer", false).GetComponent<Text>()), ("_pillsTakeFlying", true),
            ("_pillsControllerInfo", Make<Text>("Info", false).GetComponent<Text>()), ("_pillsText", pillsText),
            ("_pillsPrefab", Make<PillStatistic>("Pill", false)), ("_pillsTradeTrigger", trigger),
            ("_pillsTradeTriggerMark", Make<MiniMapMark>("PillsTradeTriggerMark", false)) })
            pills.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pills, value);

        var shop = new GameObject("Shop");
        shop.AddComponent<ShopListener>();
        shop.AddComponent<AdsManager>();
        // The first frame gives every active behaviour its Start.
        Engine.Frame(0.1f);
    }

    /// <summary>
    /// The component is attached while the object is active, so it gets Awake and OnEnable before
    /// SetActive(false) sends OnDisable.
    /// </summary>
    private static GameObject Make<T>(string name, bool shown) where T : Component
    {
        var g = new GameObject(name);
        g.AddComponent<T>();
        g.SetActive(shown);
        return g;
    }

    public static string Run(string line)
    {
        // The trailing empty word lets one-word commands index words[1]; "wait" alone then fails
        // in double.Parse.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
        if (words[0] == "buy") PillsController.Instance.BuyPill();
        if (words[0] == "use") PillsController.Instance.UsePill();
        if (words[0] == "wait")
            for (var frames = Math.Round(double.Parse(words[1]) * 10); frames > 0; frames--) Engine.Frame(0.1f);
        if (words[0] == "shop") Shop.Buy(new ShopItem { id = words[1], name = words[1], buyCount = int.Parse(words[2]) });
        if (words[0] == "window") new GameObject("Window").AddComponent<Window>();
        // Closes the last active Window in object-list order, or none if no window is open.
        if (words[0] == "close") Object.FindObjectsOfType<Window>().LastOrDefault()?.CloseWindow();
        return State();
    }

    public static string State()
    {
        var hero = CharParameters.inst;
        // Texts appear only for active objects, named in lower case, in object creation order.
        return $"gold {AchievementsManager.CurrentGold}, maxima {hero.Max_health} {hero.Max_speed} {hero.Max_stamina} {hero.Max_strangth}, "
            + $"flying {hero.GetComponent<ThirdPersonCharacter>().canFly}, head {hero.GetComponent<Animator>().head.localScale.x}, "
            + $"trader {(Object.FindObjectsOfType<MiniMapMark>().Any() ? "shown" : "hidden")}, "
            + $"canvases {string.Join(" ", Object.FindObjectsOfType<Canvas>().Select(c => c.sortingOrder))}"
            + string.Concat(Object.FindObjectsOfType<Text>().Select(t => $", {t.gameObject.name.ToLower()} {t.text}"));
    }
}
