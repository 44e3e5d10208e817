using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine, a fresh save folder and a fixed seed for each test; Boot starts the game as the
/// host does.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "dart-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        UnityPlayer.Reset();
        UnityPlayer.ThrowExceptions = true;
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        Environment.SetEnvironmentVariable("GDPR_REGION", null);
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
        UnityEngine.Random.InitState(7);
        Time.timeScale = 1f;
        NGUITools.soundVolume = 1f;
    }

    /// <summary>Boots through the boot scene to the first screen of GameScene.</summary>
    protected void Boot()
    {
        Host.Boot();
        Host.Wait(3.5f);
    }

    protected static void Click(string name)
    {
        Assert.True(Host.Click(name), name + " is not on screen");
    }

    public void Dispose()
    {
        UnityPlayer.Reset();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", null);
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }
}
