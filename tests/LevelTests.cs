/*
 * Drives level select, flight, crashes and the result screen the way a player would, then checks
 * what each screen shows and what the game records. Each test starts with Begin, which can set
 * level records before the menu is built. PlayLevel then clicks into a level. FlyToEnd and Crash
 * steer the drone by setting stick axes and running frames. Records are read back through
 * GlobalManager's per-level getters, and widgets are found among the shown ones by name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelSelectShowsLocksRecordsAndPlaysThroughLoading()
    {
        // Level 0 gets a 75-second best with two stars before the menu is built, so the level list
        // reads it the first time it shows.
        Begin(() => PlayerData.SetLevelRecord(0, 75f, 2));
        Click("Level_N");
        Button[] levels = Program.Shown<Button>().Where(b => b.name.EndsWith("_Btn_N")).ToArray();
        Assert.Equal(12, levels.Length);
        // Only level 0 has a record, yet the test expects level 1 to be open as well as level 0,
        // and level 2 to stay locked.
        Assert.Equal(new[] { true, true, false }, levels.Take(3).Select(b => b.interactable));
        // 75 seconds is shown as minutes and seconds: 75 = 1 × 60 + 15 gives 01:15.
        Assert.Equal("01:15", levels[0].transform.Find("BestTime").GetComponent<Text>().text);
        Assert.Equal("level_pic_star2", levels[0].transform.Find("Star_N").GetComponent<Image>().sprite.name);
        Assert.Equal("--:--", levels[1].transform.Find("BestTime").GetComponent<Text>().text);
        Assert.False(levels[2].transform.Find("Level_Txt_N").gameObject.activeSelf);
        Assert.True(levels[2].transform.Find("Lock").gameObject.activeSelf);
        Click("Return_N");
        // Level 1 is recorded while the list is closed. Reopening the list must refresh the same
        // button objects held in levels, so level 2's number now shows.
        PlayerData.SetLevelRecord(1, 75f, 2);
        Click("Level_N");
        Assert.True(levels[2].transform.Find("Level_Txt_N").gameObject.activeSelf);

        Click("Level_1_Btn_N");
        Click("Play_N");
        Assert.True(Showing("Loading_P"));
        // Right after Play, the loading slider is expected to sit below 0.8. The half-second wait
        // after it lets the level start.
        Assert.InRange(Shown<Slider>("Progress_N").value, 0f, 0.8f);
        Program.Wait(0.5f);
        Assert.Equal(1, GlobalManager.Instance.level);
        Assert.True(DroneGameManager.Instance.isStart);
        Assert.False(GlobalManager.Instance.isMenu);
    }

    [Fact]
    public void StickFliesTheDroneOnlyWhileAlive()
    {
        Begin();
        PlayLevel(0);
        Transform drone = GameObject.FindGameObjectWithTag("Player").transform;
        Engine.SetAxis("Horizontal", 1f);
        Program.Wait(0.5f);
        // Half a second of right stick must move the drone more than one unit sideways while its
        // height stays near 5, so a live drone holds its height.
        Assert.True(drone.position.x > 1f);
        Assert.InRange(drone.position.y, 4.9f, 5.1f);

        Engine.SetAxis("Horizontal", 0f);
        Crash();
        Assert.False(DroneGameManager.Instance.isAlive);
        Rigidbody body = drone.GetComponent<Rigidbody>();
        float speed = body.velocity.x;
        Engine.SetAxis("Horizontal", -1f);
        Program.Wait(0.5f);
        // After the crash, full left stick must leave the horizontal velocity exactly as it was,
        // because input no longer steers a dead drone.
        Assert.Equal(speed, body.velocity.x);
    }

    [Fact]
    public void ReachingTheEndShowsThePassAndRecordsTheRun()
    {
        Begin();
        PlayLevel(0);
        FlyToEnd();
        Assert.True(Showing("Result_P"));
        Assert.NotNull(Shown<Button>("Pass_Next_N"));
        Assert.Null(Shown<Button>("Fail_Again_N"));
        // Full forward stick reaches the end of level 0 in a time shown as 00:04.
        Assert.Equal("00:04", TextOf("TimeSpend_N"));
        // Three Star_ images are shown, matching the three stars recorded for level 0.
        Assert.Equal(3, Program.Shown<Image>().Count(image => image.name.StartsWith("Star_")));
        Assert.Equal(3, GlobalManager.Instance.GetStarByLevel(0));
        Assert.True(GlobalManager.Instance.GetLevelAvailable(1));

        // Next, Again and Back each leave the result screen, so the level is flown to its end
        // again before each one is tried. Next moves to level 1, and Again stays on it.
        Click("Pass_Next_N");
        Assert.Equal(1, GlobalManager.Instance.level);
        Assert.False(DroneGameManager.Instance.isFinish);
        FlyToEnd();
        Click("Pass_Again_N");
        Assert.Equal(1, GlobalManager.Instance.level);
        Assert.False(DroneGameManager.Instance.isFinish);
        FlyToEnd();
        Click("Pass_Back_N");
        Program.Wait(0.1f);
        Assert.True(GlobalManager.Instance.isMenu);
        Click("Level_N");
        // TextOf takes the first shown text named BestTime.
        Assert.Equal("00:04", TextOf("BestTime"));
        Assert.True(Shown<Button>("Level_2_Btn_N").interactable);
    }

    [Fact]
    public void ASlowerRunKeepsTheBestTimeAndStars()
    {
        Begin(() => PlayerData.SetLevelRecord(0, 2f, 3));
        PlayLevel(0);
        // Twenty idle seconds make this run much slower than the stored 2-second best. The run
        // earns one star, while the record keeps its 2 seconds and three stars.
        Program.Wait(20f);
        FlyToEnd();
        Assert.Equal(1, DroneGameManager.Instance.stars);
        Assert.Equal(1, Program.Shown<Image>().Count(image => image.name.StartsWith("Star_")));
        Assert.Equal(2f, GlobalManager.Instance.GetBestByLevel(0));
        Assert.Equal(3, GlobalManager.Instance.GetStarByLevel(0));
    }

    [Fact]
    public void TheLastLevelHasNoNext()
    {
        Begin();
        PlayLevel(0);
        // Level 11 is the last of the twelve buttons, so after finishing it the Next button must
        // be disabled.
        GlobalManager.Instance.level = 11;
        FlyToEnd();
        Assert.False(Shown<Button>("Pass_Next_N").interactable);
    }

    [Fact]
    public void CrashingShowsTheFailAndItsButtonsWork()
    {
        Begin();
        PlayLevel(0);
        Crash();
        Assert.NotNull(Shown<Button>("Fail_Again_N"));
        Assert.Null(Shown<Button>("Pass_Next_N"));
        // A crash records nothing, so level 1 stays locked.
        Assert.False(GlobalManager.Instance.GetLevelAvailable(1));

        Click("Fail_Again_N");
        Assert.True(DroneGameManager.Instance.isAlive);
        // The assertion has a precision of 1, so the drone must restart at a height that rounds to
        // 5.0.
        Assert.Equal(5f, GameObject.FindGameObjectWithTag("Player").transform.position.y, 1);
        Crash();
        Click("Fail_Back_N");
        Program.Wait(0.1f);
        Assert.True(Showing("Main_P"));
    }
}
