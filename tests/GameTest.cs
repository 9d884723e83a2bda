using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a fresh install: new saved data, the scene "Main" loaded as the example host loads it.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Collects everything written to Console, so assertions on logged messages read from here.
    /// </summary>
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        // A new folder per test keeps one test's saved data out of the next; Dispose deletes it.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "SkyJumpTests", Guid.NewGuid().ToString());
        // Redirected before Launch so that messages logged while the scene loads are captured too.
        Console.SetOut(log);
        Launch();
    }

    public void Dispose()
    {
        Engine.Reset();
        // The folder may not exist if nothing was saved, and Directory.Delete throws on a missing
        // folder.
        if (Directory.Exists(Application.persistentDataPath))
        {
            Directory.Delete(Application.persistentDataPath, true);
        }
    }

    // A new launch over the same saved data: the process's static state is gone, as in a new run.
    protected void Launch()
    {
        Engine.Reset();
        // This private static skin field and startedGames outlive Engine.Reset, so they are
        // cleared by hand; otherwise a relaunch would see the previous run's values.
        typeof(PlayerWarehouse).GetField("_unlockedSkinItems", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        HomePanel.startedGames = 0;
        Host.Load();
    }

    protected static CurvyMainGameController Main
    {
        get { return CurvyMainGameController.Instance; }
    }

    protected static Transform Ball
    {
        // Throws until a ball has spawned: Job02 shows none at frame 30 and one by frame 40.
        get { return GameController.Instance.player.transform; }
    }

    protected static void Frames(int count)
    {
        Host.Frames(count);
    }

    protected static void Send(string name, string method)
    {
        Host.Find(name).SendMessage(method);
    }

    protected static void Hold(KeyCode key, int frames)
    {
        // The key is down for exactly the given number of frames and is up again before returning.
        Engine.SetKey(key, true);
        Frames(frames);
        Engine.SetKey(key, false);
    }

    protected static T[] All<T>() where T : Component
    {
        // Only objects active in the hierarchy count, so inactive recycled ones are left out.
        return Engine.components.OfType<T>().Where(c => c.gameObject.activeInHierarchy).ToArray();
    }

    protected static void StartRound()
    {
        // 40 frames let the home screen spawn the ball; a StartGame sent earlier is ignored.
        Frames(40);
        Send("HomePanel", "StartGame");
        Frames(40);
        Assert.Equal(GameController.GameState.Gaming, GameController.Instance.State);
    }

    protected static void SteerOff()
    {
        // 90 frames of steering right carry the ball off the road, and the 150 after give it time
        // to fall and end the round.
        Hold(KeyCode.D, 90);
        Frames(150);
        Assert.Equal(GameController.GameState.Over, GameController.Instance.State);
    }

    // The scene's view prefabs: 0 the colour door, 1 the bonus door, 2 the block door.
    protected static GameObject ViewPrefab(int config)
    {
        return Main.viewsGenerators.GetComponentInChildren<ViewsGenerator>().GetComponents<ViewGeneratorConfig>()[config].prefab;
    }

    // Puts a copy of a view prefab across the ball's path, mid-way between two platforms, and plays until
    // the ball passes it; returns how much the score rose in that frame.
    protected static int PassView(int config, float x, Action<GameObject> prepare = null)
    {
        // Platforms are 5 apart: with the ball at z=12, ceil(12/5)*5=15, so the view goes at 22.5,
        // between the platforms at 20 and 25.
        var view = UnityEngine.Object.Instantiate(ViewPrefab(config), new Vector3(x, 0, 5 * (float)Math.Ceiling(Ball.position.z / 5) + 7.5f), Quaternion.identity);
        // Runs the view's OnReset handlers, where a bonus door rolls its type and bonus.
        view.BroadcastMessage("OnReset", SendMessageOptions.DontRequireReceiver);
        // Called after OnReset, so values set here are not rolled over again.
        prepare?.Invoke(view);
        var door = view.GetComponentInChildren<Collider>();
        for (int i = 0; i < 120; i++)
        {
            // Read before each frame so the result is only the rise in the frame the door was
            // passed.
            var score = Main.gameHUD.Score;
            Frames(1);
            // The door counts as passed once its collider is disabled or the round has ended on
            // it.
            if (!door.enabled || !GameController.Instance.IsGaming)
            {
                return Main.gameHUD.Score - score;
            }
        }
        // 120 frames without a pass means the ball never reached the view.
        throw new Exception("the ball did not pass the view");
    }
}
