using System;
using System.IO;
using UnityEngine;

/// <summary>Each test starts from a fresh engine, device and data folder.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "cricket-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Device.DataPath = DataDir;
        Engine.Reset();
    }

    /// <summary>The persistent objects that IntroScene brings, made at run time.</summary>
    protected static GameManager NewGameManager()
    {
        var go = new GameObject("GameManager");
        go.AddComponent<ThirdParties>();
        return go.AddComponent<GameManager>();
    }

    public void Dispose()
    {
        Engine.Reset();
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
