using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game as the example starts it, in this process: the game's static state is
/// set back as a new process would have it, PlayerPrefs and the cloud save go to temporary files.
/// </summary>
public class GameRun
{
    public readonly StringWriter Output = new StringWriter();
    public readonly string PrefsPath;

    public GameRun(string prefsPath = null, Action<string> beforeStart = null)
    {
        ResetStatics();
        PrefsPath = prefsPath ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        PlayerPrefs.FilePath = PrefsPath;
        CloudSave.FilePath = PrefsPath + ".cloud";
        if (beforeStart != null) beforeStart(PrefsPath);
        Scene.Start();
    }

    private static Dictionary<FieldInfo, object> initial;

    /// <summary>
    /// A new process would start with every static field as its initializer sets it: the values
    /// are taken once, before the first run, and put back before each run; a collection (they
    /// all start empty) starts empty again.
    /// </summary>
    private static void ResetStatics()
    {
        var statics = typeof(GameManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral);
        if (initial == null)
        {
            initial = new Dictionary<FieldInfo, object>();
            foreach (var f in statics)
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(f.DeclaringType.TypeHandle);
                initial[f] = f.GetValue(null);
            }
        }
        foreach (var entry in initial)
        {
            object v = entry.Value;
            if (v is Array array) v = array.Clone();
            else if (v is System.Collections.ICollection)
            {
                if (entry.Key.IsInitOnly)
                {
                    object current = entry.Key.GetValue(null);
                    current.GetType().GetMethod("Clear").Invoke(current, null);
                    continue;
                }
                v = Activator.CreateInstance(v.GetType());
            }
            if (!entry.Key.IsInitOnly) entry.Key.SetValue(null, v);
        }
        EngineLoop.Reset();
    }

    /// <summary>Carries out example commands, one a line.</summary>
    public GameRun Do(params string[] commands)
    {
        foreach (var c in commands) Scene.Execute(c, Output);
        return this;
    }

    /// <summary>The visible labels, path to text.</summary>
    public Dictionary<string, string> Screen()
    {
        var map = new Dictionary<string, string>();
        foreach (var l in UIRenderer.VisibleLabels()) map[l.Key] = l.Value;
        return map;
    }

    public string Label(string path)
    {
        return GameObject.FindPath(path).GetComponent<UILabel>().text;
    }

    public bool Shown(string path)
    {
        var go = GameObject.FindPath(path);
        return go != null && go.activeInHierarchy;
    }

    public static ClientConfiguration Save { get { return ConfigManager.CurUseConfig; } }
    public static LocalConfigurationLand Land { get { return ConfigManager.GetCurUseLand(); } }
}
