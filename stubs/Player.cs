// Stand-in for the Unity player: builds the two scenes, steps 0.1 s frames and turns the lines
// typed on standard input into taps, then prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    public static void Main()
    {
        start();
        print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            run(line);
            print();
        }
    }

    // Scene 0 shows the splash until it loads scene 1, 10 s at most.
    public static void start()
    {
        loadScene(0);
        for (int i = 0; i < 100 && GameObject.Find("GameCanvas") == null; i++) { Time.step(0.1f); }
        Time.step(0.1f);
    }

    public static void loadScene(int index)
    {
        // The old scene goes and the new one is built at once, inside the caller's frame. Unity's
        // LoadScene finishes later in the frame.
        foreach (GameObject g in GameObject.scene.Where(g => g.transform.parent == null).ToList()) { GameObject.Destroy(g); }
        if (index == 0)
        {
            new GameObject("Splash").AddComponent<Splash>();
            return;
        }
        GameObject canvas = new GameObject("GameCanvas");
        GameObject manager = new GameObject("Manager");
        manager.AddComponent<GameData>();
        manager.AddComponent<Data>();
        manager.AddComponent<Sound>();
        GameObject npc = new GameObject("NPC") { tag = "NPC" };
        npc.transform.parent = canvas.transform;
        npc.AddComponent<Image>();
        npc.AddComponent<NPC>();
        PanelUtil.showPanel(PanelUtil.panel_home);
    }

    // METHOD [OBJECT], slide OBJECT VALUE or wait SECONDS, then one frame.
    public static void run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) { return; }
        GameObject slider = words.Length == 3 ? GameObject.Find(words[1]) : null;
        if (words[0] == "wait" && words.Length == 2)
        {
            for (int i = 0; i < float.Parse(words[1], CultureInfo.InvariantCulture) * 10; i++) { Time.step(0.1f); }
        }
        else if (words[0] == "slide" && slider != null)
        {
            slider.GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
        }
        else if (!tap(words[0], words.Length > 1 ? words[1] : null))
        {
            Console.WriteLine("unknown: " + line);
        }
        Time.step(0.1f);
    }

    // A tap on the button bound to a method: on the named object, else on the newest active object that has it.
    public static bool tap(string method, string target)
    {
        foreach (GameObject g in GameObject.scene.Where(g => g.active && (target == null || g.name == target)).Reverse().ToList())
        {
            foreach (Component c in g.components)
            {
                MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
                if (m != null && m.DeclaringType.IsSubclassOf(typeof(MonoBehaviour)))
                {
                    m.Invoke(c, null);
                    return true;
                }
            }
        }
        return false;
    }

    static void print()
    {
        Console.WriteLine("----");
        print(GameObject.Find("GameCanvas").transform, string.Empty);
    }

    // Each active object with what it shows; an object without children stands on its parent's line.
    static void print(Transform t, string indent)
    {
        Transform[] shown = t.children.Where(c => c.gameObject.activeSelf).ToArray();
        string leaves = string.Join(", ", shown.Where(c => c.children.Count == 0).Select(c => c.gameObject.name + show(c.gameObject)));
        Console.WriteLine(indent + t.gameObject.name + show(t.gameObject) + (leaves.Length > 0 ? ": " + leaves : string.Empty));
        foreach (Transform c in shown.Where(c => c.children.Count > 0)) { print(c, indent + "  "); }
    }

    static string show(GameObject g)
    {
        string s = string.Empty;
        foreach (Component c in g.components)
        {
            if (c is Text) { s += " \"" + ((Text)c).text + "\""; }
            if (c is Image && ((Image)c).sprite != null) { s += " [" + ((Image)c).sprite.name + "]"; }
            if (c is Slider) { s += " <" + ((Slider)c).value.ToString(CultureInfo.InvariantCulture) + ">"; }
            if (c is Button && !((Button)c).interactable) { s += " (disabled)"; }
        }
        return s;
    }
}
