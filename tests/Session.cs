// Test helper: plays one session through the host's runner, as a fresh start of the game.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Text.RegularExpressions;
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

    /// <summary>A gun scene's common objects; the gun object takes the given scripts too (GunScript in a level).</summary>
    public static string Gun(string gunScripts = "") => @"
obj _init main_init
obj MasterParent shakeRotate
obj txt_bullets_num Text
obj Gun parent=MasterParent " + gunScripts + @"
obj eff_pucaj parent=Gun
obj Caure
obj CauraCev
obj BulletSprite
obj Meci
";

    /// <summary>A Beretta scene.</summary>
    public static string Beretta(string gunScripts = "") => Gun(gunScripts) + @"obj bereta_gui_bullets bereta_bullets
obj be_004_trigger parent=Gun be_trigger
obj be_004_lock parent=Gun be_lock_script
obj be_004_clip_full parent=Gun be_clip_script
obj be_004_reload_part parent=Gun tag=be_reload_part be_reload_script
obj be_004_back_trigger parent=Gun be_back_trigger
";

    public static int Count(string log, string what) => Regex.Matches(log, Regex.Escape(what)).Count;

    public static string Times(int n, string s) => string.Concat(Enumerable.Repeat(s, n));

    /// <summary>Asserts that the parts stand in the trace in this order.</summary>
    public static void InOrder(string log, params string[] parts)
    {
        int at = 0;
        foreach (var p in parts)
        {
            int i = log.IndexOf(p, at);
            Assert.True(i >= 0, $"missing (in order): {p}\n{log}");
            at = i + p.Length;
        }
    }
}
