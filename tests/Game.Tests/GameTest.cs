// Each test starts the game the way the host does, from a clean world and an empty save folder.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    // The game's and the services' static fields as a fresh process has them, put back before every test.
    static readonly List<KeyValuePair<FieldInfo, object>> s_statics = new List<KeyValuePair<FieldInfo, object>>();

    static GameTest()
    {
        foreach (Assembly assembly in new[] { typeof(UImgr).Assembly, typeof(LAldenia).Assembly })
            foreach (System.Type type in assembly.GetTypes())
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!field.IsLiteral && !field.IsInitOnly && !type.ContainsGenericParameters)
                        s_statics.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
    }

    protected GameTest()
    {
        foreach (KeyValuePair<FieldInfo, object> s in s_statics) s.Key.SetValue(null, s.Value);
        com.dorteza.PaymentSdkV2.PaymentJoy.ChargeResultCode = 2;
        string saved = Path.Combine(System.AppContext.BaseDirectory, "persistent");
        if (Directory.Exists(saved)) Directory.Delete(saved, true);
        // the same draws on every run
        Random.InitState(1);
        Boot.Start();
    }

    /// <summary>Runs N seconds of frames, as the host's "wait N" (a tutorial dialog is tapped through).</summary>
    protected static void Wait(float seconds)
    {
        Play.Frames(seconds);
    }

    /// <summary>A typed host line: "Class.Method [arguments]" or "wait N".</summary>
    protected static void Do(string line)
    {
        Program.Run(line);
    }

    /// <summary>The active panels and their visible texts, as the host prints them.</summary>
    protected static string Screen()
    {
        return Program.Screen();
    }
}
