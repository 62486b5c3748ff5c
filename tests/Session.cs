// Test helper: plays one session through the host's runner, as a fresh start of the game.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Session
{
    // The game's static fields as a fresh start of the program has them.
    static readonly List<(FieldInfo field, object value)> Fresh = new List<(FieldInfo, object)>();

    static Session()
    {
        foreach (var t in typeof(main_init).Assembly.GetTypes())
        {
            if (t.ContainsGenericParameters) continue;
            RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) Fresh.Add((f, f.GetValue(null)));
        }
    }

    /// <summary>Runs the lines as the host would, after resetting the game's statics; returns the trace.</summary>
    public static string Play(string lines, string prefsFile = null)
    {
        foreach (var (f, v) in Fresh) f.SetValue(null, v is Array a ? a.Clone() : v);
        PlayerPrefs.FilePath = prefsFile ?? Path.GetTempFileName();
        if (prefsFile == null) File.Delete(PlayerPrefs.FilePath);
        var output = new StringWriter();
        new Runner(output).RunAll(new StringReader(lines));
        if (prefsFile == null) File.Delete(PlayerPrefs.FilePath);
        return output.ToString();
    }
}
