using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh at scene Login, with its own save folder, and drives it with the
/// host's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "pancake-" + Guid.NewGuid().ToString("N"));

    protected void Start()
    {
        Commands.Start(DataPath);
    }

    /// <summary>
    /// Runs host commands and returns what they printed.
    /// </summary>
    protected string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands)
        {
            Commands.Execute(command, output);
        }
        return output.ToString();
    }

    public virtual void Dispose()
    {
        Host.Reset();
        if (Directory.Exists(DataPath))
        {
            Directory.Delete(DataPath, true);
        }
    }
}
