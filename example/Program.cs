// The start: launches the game, then turns each line of input into a click, a wait, a meeting of
// two objects or a look at one (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
    static void Main()
    {
        Scenes.Launch();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Run(string line)
    {
        var p = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0 || p[0].StartsWith("#")) return;
        Console.WriteLine("> " + line.Trim());
        if (p[0] == "wait" && p.Length == 2 && float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            Loop.RunFor(seconds);
            return;
        }
        bool meet = p.Length > 2 && (p[0] == "enter" || p[0] == "exit" || p[0] == "hit");
        var go = Loop.Find(meet || (p[0] == "show" && p.Length == 2) ? p[1] : p[0]);
        if (go == null || p.Length < 2)
        {
            Console.WriteLine("Unknown object or command: " + line.Trim());
            return;
        }
        if (meet)
        {
            Meet(go, p);
            return;
        }
        if (p[0] == "show")
        {
            Show(go);
            return;
        }
        // As Unity's event system: only enabled components of an active object get the click.
        foreach (var c in go.GetComponents<MonoBehaviour>().Where(x => x.enabled && go.activeInHierarchy))
        {
            var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == p[1]);
            if (m == null) continue;
            var args = p.Skip(2).Cast<object>().ToList();
            while (args.Count < m.GetParameters().Count(x => !x.HasDefaultValue)) args.Add(null);
            if (Loop.Send(c, p[1], args.ToArray()) is IEnumerator routine) c.StartCoroutine(routine);
            return;
        }
        Console.WriteLine("Unknown object or command: " + line.Trim());
    }

    // The object meets the scene's object of that name, or a blank one with that name and tag.
    static void Meet(GameObject go, string[] p)
    {
        var other = Loop.Find(p[2]) ?? new GameObject(p[2]) { tag = p.Length > 3 ? p[3] : "Untagged" };
        var collider = other.GetComponent<Collider>() ?? other.AddComponent<Collider>();
        if (p[0] == "hit") go.SendMessage("OnCollisionEnter", new Collision(other));
        else go.SendMessage(p[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", collider);
    }

    static void Show(GameObject go)
    {
        var text = go.GetComponent<UnityEngine.UI.Text>();
        Console.WriteLine(go.name + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", scale " + go.transform.localScale + (text != null ? ", text \"" + text.text + "\"" : ""));
    }
}
