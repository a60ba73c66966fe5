using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

/// <summary>
/// Runs a test's body that hosts the player (Host.Start) in a new process of this test assembly:
/// the engine is static, so each such test needs a process of its own, where its own calls
/// (StoreStandIn, PhotonTestPeers) reach the stand-ins.
/// </summary>
public static class OwnProcess
{
    /// <summary>Runs the public static method Type.Method of this assembly in a new process; fails with what it printed when it fails.</summary>
    public static void Run(Type type, string method)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Game.Tests.dll"));
        info.ArgumentList.Add(type.Name);
        info.ArgumentList.Add(method);
        using (Process p = Process.Start(info))
        {
            var error = p.StandardError.ReadToEndAsync();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.True(p.ExitCode == 0, output + error.Result);
        }
    }

    public static int Main(string[] args)
    {
        try
        {
            Type.GetType(args[0]).GetMethod(args[1]).Invoke(null, null);
            return 0;
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine(e.InnerException);
            return 1;
        }
    }
}
