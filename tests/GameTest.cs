/*
 * Gives each test class its own game: the constructor points PlayerPrefs at a fresh temp file
 * through an environment variable, captures console output and resets progress and the ad counter,
 * and Dispose restores the console and deletes the file.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from first-launch progress in a prefs file of its own, and reads what the game printed.
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    protected readonly Player player = new Player();

    protected GameTest()
    {
        // The variable is set before GameLib.reset, so the defaults that reset saves land in this
        // test's file.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Console.SetOut(output);
        GameLib.reset();
        GameLib.countAds = 0;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    protected string printed
    {
        get { return output.ToString(); }
    }

    protected string scene
    {
        get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
    }

    protected void play(params string[] actions)
    {
        foreach (string action in actions)
        {
            // act returns 0 for an accepted action and 1 for a refused one, so any refusal fails
            // the test here.
            Assert.Equal(0, player.act(action));
        }
    }

    protected static GameOver popupIn(GameObject canvas)
    {
        return canvas.GetComponentsInChildren<GameOver>()[0];
    }
}
