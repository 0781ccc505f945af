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
        foreach (System.Type type in new[] { typeof(Shared), typeof(IAPPurchaserManager) })
            type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        AppStoreBilling.AnswerPaidForTest(false);
        Time.timeScale = 1;
        AudioListener.volume = 1;
    }
}
