using System;
using System.IO;
using System.Linq;
using Xunit;

// The scene is the stand-in engine's static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens the game as the start does, in a fresh data folder, and runs typed commands on it.
/// </summary>
public static class Play
{
    public static Session Open(int seed = 1, string dataDir = null)
    {
        return Session.Open(dataDir ?? NewDataDir(), seed);
    }

    public static string NewDataDir()
    {
        return Path.Combine(Path.GetTempPath(), "cultivation-tests", Guid.NewGuid().ToString("N"));
    }

    /// <summary>Runs the commands in order and returns all that they printed.</summary>
    public static string Run(this Session session, params string[] commands)
    {
        return string.Join("\n", commands.Select(session.Do));
    }

    /// <summary>A new game, as the player starts one, in a fresh data folder.</summary>
    public static Session NewGame(int seed = 1, string dataDir = null)
    {
        Session session = Open(seed, dataDir);
        session.Run("call Controlpanel.showandhidestartpanelforfirst", "call launch.randomall",
            "type Setname 李逍遥", "call Controlpanel.showandhidecreatepanel");
        return session;
    }
}
