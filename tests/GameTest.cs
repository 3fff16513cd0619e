using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh launch: every static of the game, its stand-ins and the host back
/// to its first value, stored preferences cleared, then the start's own launch. A script
/// exception fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    static readonly (FieldInfo field, object value)[] launchValues = typeof(StaticVariables).Assembly.GetTypes()
        .Concat(typeof(Scenes).Assembly.GetTypes()).Where(t => !t.IsGenericTypeDefinition)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    protected GameTest()
    {
        foreach (var (field, value) in launchValues) field.SetValue(null, value);
        Loop.Reset();
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
        Scenes.Launch();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.Empty(Loop.Errors);
    }

    protected string Output { get { return output.ToString(); } }

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line);
    }

    protected static GameObject Obj(string name) { return Loop.Find(name); }
    protected static bool Active(string name) { return Obj(name).activeInHierarchy; }
    protected static string Text(string name) { return Obj(name).GetComponent<Text>().text; }
    protected static T Get<T>(string name) where T : class { return Obj(name).GetComponent<T>(); }

    protected static void Menu() { Run("wait 2"); }
    protected static void Garage() { Run("wait 1.5", "Menu OnBtnClick Btn_Play", "wait 1.5"); }
    protected static void Level(int level)
    {
        Garage();
        Pick(level);
    }
    /// <summary>From the garage, through level selection into the level.</summary>
    protected static void Pick(int level)
    {
        Run("Upgrade OnBtnClick Btn_Play", "wait 1.5", "Levels OnLevelClick " + level, "wait 1.5");
    }
    /// <summary>The level with car 1, driving.</summary>
    protected static void Drive(int level = 1)
    {
        Level(level);
        GetIn();
    }
    protected static void GetIn()
    {
        Run("enter Car1 MyChar", "InGameUI OnButtonClick Play", "wait 6.5", "InGameUI ShowInGameAfterLevelsShown");
    }
}
