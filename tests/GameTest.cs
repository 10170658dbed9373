using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using StandIns;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh install of the game would: the scripts' static state back to its
/// first values, nothing saved, the main menu loaded through the example's builder.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        ResetStatics();
        Host.PersistentDataPath = Path.Combine(Path.GetTempPath(), "hoop-tests", Guid.NewGuid().ToString("N"));
        Program.Start();
    }

    public virtual void Dispose()
    {
        Assert.Empty(Host.Errors);
    }

    static readonly List<(FieldInfo field, object value)> firstValues = FirstValues();

    /// <summary>Every static field of the scripts as their type initializers leave it.</summary>
    static List<(FieldInfo, object)> FirstValues()
    {
        List<(FieldInfo, object)> values = new List<(FieldInfo, object)>();
        foreach (Type type in typeof(GameManager).Assembly.GetTypes())
        {
            if (type.IsEnum || type.Name.Contains("<")) continue;
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!field.IsLiteral && !field.IsInitOnly) values.Add((field, field.GetValue(null)));
        }
        return values;
    }

    static void ResetStatics()
    {
        foreach ((FieldInfo field, object value) in firstValues)
            field.SetValue(null, value);
    }

    /// <summary>Loads a scene through its builder and runs its first frame.</summary>
    protected static void Load(string scene)
    {
        Host.LoadScene(scene);
        Host.Frame();
    }

    protected static T Find<T>() where T : Component
    {
        return Host.FindScript<T>();
    }

    protected static void Wait(float seconds)
    {
        Host.Run(seconds);
    }

    protected static void Tap(string handler, params string[] args)
    {
        Program.Tap(handler, args);
        Host.Frame();
    }

    protected static int Coins
    {
        get { return PlayerPrefs.GetInt("Totalcoins"); }
    }

    protected static bool Recorded(string line)
    {
        return StandIns.Record.Has(line);
    }
}
