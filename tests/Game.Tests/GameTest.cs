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

    /// <summary>The exceptions the game logged since the test began (what a player sees as a fault in the log).</summary>
    protected static readonly List<string> Exceptions = new List<string>();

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
        // the equipment screen's cells are static and outlive the world of the test before
        OtherUpgradePanel.tempItems.Clear();
        OtherUpgradePanel.allPrefabs.Clear();
        com.dorteza.PaymentSdkV2.PaymentJoy.ChargeResultCode = 2;
        string saved = Path.Combine(System.AppContext.BaseDirectory, "persistent");
        if (Directory.Exists(saved)) Directory.Delete(saved, true);
        // the same draws on every run
        Random.InitState(1);
        Boot.Start();
        Exceptions.Clear();
        Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Exception) Exceptions.Add(text); };
    }

    /// <summary>Runs N seconds of frames, as the host's "wait N" (a tutorial dialog is tapped through).</summary>
    protected static void Wait(float seconds)
    {
        Play.Frames(seconds);
    }

    /// <summary>A typed host line: "Class[@Object].Method [arguments]", "type TEXT" or "wait N".</summary>
    protected static void Do(string line)
    {
        Program.Run(line);
    }

    /// <summary>In a fight: pause, "return to the main city", confirm, and the loading back to hero select.</summary>
    protected static void QuitFight()
    {
        Do("FightUIPanelMgr.SetToWhetherContinuePanel");
        Wait(0.3f);
        Do("TipPanel.SetBtnYes");
        Wait(0.3f);
        Do("SecondTipPanel.SetConfirmFunc");
        Wait(4);
    }

    /// <summary>The active panels and their visible texts, as the host prints them.</summary>
    protected static string Screen()
    {
        return Program.Screen();
    }
}
