using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The engine's part that Unity plays: loads the first scene, runs the frames and passes typed input
/// on, one command a line (README lists them).
/// </summary>
public static class Host
{
    public static void Start(bool checkList)
    {
        Scenes.Register(checkList);
        Scenes.BuildPlugins();
        SceneManager.LoadScene("MenuScene");
        PlayerLoop.Frame();
    }

    /// <summary>The active object of that name, else the first active object with that tag.</summary>
    public static GameObject Find(string name) => GameObject.Find(name) ?? GameObject.FindWithTag(name);

    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            PlayerLoop.Wait(seconds);
        else if (words[0] == "show")
            foreach (var root in PlayerLoop.Roots()) Show(root.transform, 0);
        else if ((words[0] == "hit" || words[0] == "leave") && words.Length == 3)
            Touch(words[0] == "hit" ? "OnTriggerEnter" : "OnTriggerExit", words[1], words[2]);
        else if (words.Length >= 2)
            Call(words[0], words[1], words.Length > 2 ? string.Join(" ", words.Skip(2)) : null);
        else
            Console.WriteLine("Commands: <object> <Method> [argument] | hit <object> <other> | leave <object> <other> | wait <seconds> | show");
    }

    /// <summary>What a button's OnClick does: the public method on the object's components.</summary>
    static void Call(string objectName, string method, string argument)
    {
        GameObject target = Find(objectName);
        if (target == null)
        {
            Console.WriteLine("No active object named or tagged " + objectName);
            return;
        }
        object[] args = argument == null ? new object[0] : new[] { int.TryParse(argument, out int number) ? number : (object)argument };
        bool called = false;
        foreach (var behaviour in target.GetComponents<MonoBehaviour>())
            called |= PlayerLoop.Send(behaviour, method, args, true);
        if (!called) Console.WriteLine("No public method " + method + " on " + objectName + " takes " + (argument ?? "no argument"));
    }

    /// <summary>What physics reports when one collider enters or leaves the other's trigger.</summary>
    static void Touch(string message, string first, string second)
    {
        GameObject a = Find(first), b = Find(second);
        Collider colliderA = a ? a.GetComponent<Collider>() : null, colliderB = b ? b.GetComponent<Collider>() : null;
        if (colliderA == null || colliderB == null)
        {
            Console.WriteLine("Both objects need an active collider: " + first + ", " + second);
            return;
        }
        if (!colliderA.enabled || !colliderB.enabled) return;
        a.SendMessage(message, colliderB);
        b.SendMessage(message, colliderA);
    }

    static void Show(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf) return;
        var text = t.GetComponent<UnityEngine.UI.Text>();
        Console.WriteLine(new string(' ', 2 * depth) + t.name + (text != null ? ": \"" + text.text + "\"" : ""));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
    }
}
