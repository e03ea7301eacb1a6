using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example as a new process would: the scripts' statics as they were before any test, time running, then the main menu.
public abstract class GameTest
{
    /// <summary>
    /// Taken once, before any test has changed a static; readonly and const fields are skipped
    /// because they never change.
    /// </summary>
    static readonly (FieldInfo, object)[] statics = typeof(StatsHelper).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsInitOnly && !f.IsLiteral).Select(f => (f, Copy(f.GetValue(null)))).ToArray();

    /// <summary>
    /// Arrays and lists are copied so a test that edits or adds to them leaves the snapshot intact,
    /// both here and on each restore; other values are shared.
    /// </summary>
    static object Copy(object value) => value is Array array ? array.Clone() : value is IList list ? Activator.CreateInstance(value.GetType(), list) : value;

    protected GameTest()
    {
        foreach (var (field, value) in statics)
            field.SetValue(null, Copy(value));
        // A previous test may have ended with time stopped.
        Time.timeScale = 1;
        Program.Start();
    }

    protected static string Play(params string[] commands)
    {
        var output = new StringWriter();
        foreach (var command in commands)
            Program.Run(command, output);
        return output.ToString();
    }

    // Through the main menu and the cutscene into main_scene, tutorial skipped.
    protected static void InGame() => Play("button Start", "wait 0.1", "key Escape", "wait 0.1", "button Skip");

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static GameMenuManager Manager => Find<GameMenuManager>("GameMenuManager");
}
