// Each test starts the game the way the host does, from a clean world and an empty save folder.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected GameTest()
    {
        com.dorteza.PaymentSdkV2.PaymentJoy.ChargeResultCode = 2;
        string saved = Path.Combine(System.AppContext.BaseDirectory, "persistent");
        if (Directory.Exists(saved)) Directory.Delete(saved, true);
        // a fresh process: the game's static session flags start cleared
        UImgr.isInFighting = false;
        UImgr.isBackFromFight = false;
        Boot.Start();
    }

    /// <summary>Runs N seconds of frames, as the host's "wait N".</summary>
    protected static void Wait(float seconds)
    {
        EngineLoop.Step(seconds);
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
