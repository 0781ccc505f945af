using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine stand-in keeps its state in statics: each test starts from a new PlayerPrefs file and
/// no Shared or IAPPurchaserManager instance, with a store that answers unpaid.
/// </summary>
public abstract class Fresh
{
    protected Fresh()
    {
        PlayerPrefs.FilePath = Path.GetTempFileName();
        AppStoreBilling.AnswerPaidForTest(false);
        Time.timeScale = 1;
        AudioListener.volume = 1;
        ForgetInstances();
    }

    static void ForgetInstances()
    {
        foreach (Type type in new[] { typeof(Shared), typeof(IAPPurchaserManager) })
            type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>Starts the game as the host does, as a new process on the phone would.</summary>
    protected static ButtonsNotifier Launch()
    {
        ForgetInstances();
        AudioListener.volume = 1;
        Host.Start();
        return Host.Find<ButtonsNotifier>();
    }

    /// <summary>Runs the host's commands and returns what they printed.</summary>
    protected static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { foreach (string command in commands) Host.Run(command); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
