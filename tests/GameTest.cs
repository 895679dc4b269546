using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Each test starts from a fresh engine, device and data folder.</summary>
public abstract class GameTest : IDisposable
{
    /// <summary>A new player enters a name and registers.</summary>
    protected static readonly string[] Register = { "type ravi", "click ContinueGame", "wait 2" };

    /// <summary>The player keeps avatar 3 on the picture screen.</summary>
    protected static readonly string[] KeepAvatar = { "click AvatarOptionSelected", "wait 0.5", "click Avatar3", "click AvatarSelected", "wait 1" };

    protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "cricket-tests", Guid.NewGuid().ToString("N"));

    readonly System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;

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

    /// <summary>Starts the game as the console host does, on this test's data folder.</summary>
    protected void StartGame() => Example.GameHost.Start(DataDir, null);

    /// <summary>Runs console host commands, as a player types them.</summary>
    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Assert.True(Example.GameHost.Run(line), line);
    }

    /// <summary>Posts a JSON body to the game server, as the scripts' requests do: seeds or reads its state.</summary>
    protected static System.Text.Json.Nodes.JsonNode Post(string path, object body)
    {
        using var http = new System.Net.Http.HttpClient();
        var reply = http.PostAsync(Example.Kit.ServerUrl + path, new System.Net.Http.StringContent(System.Text.Json.JsonSerializer.Serialize(body))).Result;
        return System.Text.Json.Nodes.JsonNode.Parse(reply.Content.ReadAsStringAsync().Result);
    }

    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    public void Dispose()
    {
        Example.GameHost.Stop();
        Engine.Reset();
        System.Globalization.CultureInfo.CurrentCulture = culture;
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
