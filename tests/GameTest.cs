using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh from the example's start, with cleared PlayerPrefs and an unpaid
// pay SDK, and drives it as a user does: clicks, waits and the stick.
public abstract class GameTest
{
    // up to the menu; beforeMenu runs while the loading screen shows
    protected static void Begin(Action beforeMenu = null)
    {
        PlayerPrefs.DeleteAll();
        AndroidJavaObject.paid = false;
        // no level has been played, as in a new process
        DroneGameManager.Instance = null;
        Program.Start();
        beforeMenu?.Invoke();
        Program.Wait(3f);
    }

    protected static void Click(string name) => Assert.True(Program.Click(name), "no button " + name);

    protected static T Shown<T>(string name) where T : Component => Program.Shown<T>().FirstOrDefault(c => c.name == name);

    protected static string TextOf(string name) => Shown<Text>(name)?.text;

    protected static bool Showing(string panel) => UIManager.Instance.GetPanel(panel).activeSelf;

    protected static int Gold => int.Parse(PlayerData.gameData.gold);

    // from the menu into a level, through Level_P and Loading_P
    protected static void PlayLevel(int level)
    {
        Click("Level_N");
        Click("Level_" + level + "_Btn_N");
        Click("Play_N");
        Program.Wait(0.5f);
    }

    protected static void FlyToEnd()
    {
        Engine.SetAxis("Vertical", 1f);
        for (int i = 0; i < 500 && !DroneGameManager.Instance.isFinish; i++)
            Engine.Frame();
        Engine.SetAxis("Vertical", 0f);
        Engine.Frame();
    }

    protected static void Crash()
    {
        Engine.SetAxis("UpDown", -1f);
        Program.Wait(1.5f);
        Engine.SetAxis("UpDown", 0f);
    }
}
