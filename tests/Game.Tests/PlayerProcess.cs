using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>Runs the player (player/Program.cs) as a process on a data folder and feeds it host commands.</summary>
public sealed class PlayerProcess : IDisposable
{
    public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>What the last run wrote to standard error (the game's debug log).</summary>
    public string Log = "";

    public string Run(params string[] commands)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
        info.ArgumentList.Add("--data");
        info.ArgumentList.Add(DataFolder);
        using (Process p = Process.Start(info))
        {
            var error = p.StandardError.ReadToEndAsync();
            p.StandardInput.Write(string.Join("\n", commands) + "\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            error.Wait();
            Log = error.Result;
            return output;
        }
    }

    /// <summary>Writes the save the next run starts from (PlayerPrefs as the data folder keeps them).</summary>
    public void Save(string json)
    {
        Directory.CreateDirectory(DataFolder);
        File.WriteAllText(Path.Combine(DataFolder, "playerprefs.json"), json);
    }

    /// <summary>A save past the tutorial whose daily gift was already given today.</summary>
    public void SaveHome(string more = "")
    {
        Save("{\"firstTutorialPass\":1,\"Level\":1,\"DayReturn\":1,\"Day\":" + DateTime.Now.DayOfYear + ",\"Year\":" + DateTime.Now.Year + more + "}");
    }

    /// <summary>Writes the Firebase stand-in's store (firebase-db.json) the next run starts from.</summary>
    public void SaveDatabase(string json)
    {
        Directory.CreateDirectory(DataFolder);
        File.WriteAllText(Path.Combine(DataFolder, "firebase-db.json"), json);
    }

    /// <summary>The Firebase stand-in's store as the last run left it.</summary>
    public string Database()
    {
        return File.ReadAllText(Path.Combine(DataFolder, "firebase-db.json"));
    }

    public string Prefs()
    {
        string file = Path.Combine(DataFolder, "playerprefs.json");
        return File.Exists(file) ? File.ReadAllText(file) : "";
    }

    public void Dispose()
    {
        if (Directory.Exists(DataFolder)) Directory.Delete(DataFolder, true);
    }
}
