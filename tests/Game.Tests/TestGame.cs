/*
 * Runs the game headless for tests: Start resets the player loop, points persistent data at a
 * folder, adds a GameApp and runs one frame so startup completes. The other helpers step frames
 * and reach UI by object name. Engine state is static, so parallel test runs are disabled for the
 * assembly, and a restart on the same folder sees what the previous game saved.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the Player does: a GameApp object on a fresh engine, with its own data folder.
/// </summary>
public static class TestGame
{
    public static GameApp Start(string dataDir = null)
    {
        PlayerLoop.Reset();
        PlatformSystem.TestPays = false;
        Application.persistentDataPath = dataDir ?? NewDataDir();
        var app = new GameObject("GameApp").AddComponent<GameApp>();
        Frames(1);
        return app;
    }

    public static string NewDataDir()
    {
        return Directory.CreateTempSubdirectory("game-test").FullName;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Each frame advances a fixed 1/30 s, so 30 frames are one second of game time.
            PlayerLoop.RunFrame(1 / 30f);
        }
    }

    /// <summary>The first active object whose name is name, in tree order.</summary>
    public static GameObject Find(string name)
    {
        foreach (var root in PlayerLoop.Roots)
        {
            var found = Find(root.transform, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    private static GameObject Find(Transform t, string name)
    {
        // An inactive object prunes its whole subtree, so a matching name below it is never
        // returned.
        if (!t.gameObject.activeInHierarchy)
        {
            return null;
        }
        if (t.gameObject.name == name)
        {
            return t.gameObject;
        }
        for (int i = 0; i < t.childCount; i++)
        {
            var found = Find(t.GetChild(i), name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static void Click(string name)
    {
        // The frame after the handler lets changes it started settle; a name that is not found
        // makes this throw.
        Find(name).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Frames(1);
    }

    public static string Text(string name)
    {
        return Find(name).GetComponent<UnityEngine.UI.Text>().text;
    }
}
