/*
 * Checks the loading screen at start-up, the main menu's panels and buttons, and how the pay
 * bridge's flags and paid results change them. Most tests start with Begin and then click named
 * buttons. LorbetraPay's flags are set before the menu shows, and AndroidJavaObject.paid decides
 * whether a purchase pays out. The last test starts the program again without clearing
 * PlayerPrefs, to check that saved progress comes back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void LoadingBarRisesAndTheMenuWaitsForThePayBridgesInit()
    {
        // Done by hand instead of through Begin, whose single 3-second wait would skip the slider
        // reading taken at half a second.
        PlayerPrefs.DeleteAll();
        Program.Start();
        LorbetraPay.Instance.isInit = false;
        Program.Wait(0.5f);
        float early = Shown<Slider>("Slider").value;
        Program.Wait(3f);
        // Half a second in, the bar is partway up, and after the full wait it is full. Still no
        // main canvas exists while the bridge reports no init.
        Assert.InRange(early, 0.1f, 0.9f);
        Assert.Equal(1f, Shown<Slider>("Slider").value);
        Assert.Null(GameObject.FindGameObjectWithTag("MainCanvas"));

        // The bridge's init-end message is what lets the main menu appear, within a tenth of a
        // second.
        GameObject.Find("LorbetraPay").SendMessage("javaToU3d_InitEnd");
        Program.Wait(0.1f);
        Assert.True(Showing("Main_P"));
    }

    [Fact]
    public void MainMenuShowsGoldAndSwitchesPanels()
    {
        Begin();
        // A fresh save starts with 1000 gold.
        Assert.Equal("1000", TextOf("GoldNum_N"));
        Assert.False(Showing("Level_P"));
        // Each tuple holds the button that opens a panel, that panel, and the button that returns
        // to the main menu. The store, upgrade and gold panels all return through Back_N.
        foreach (var (open, panel, back) in new[] { ("Level_N", "Level_P", "Return_N"), ("Store_N", "Store_P", "Back_N"), ("Upgrade_N", "Upgrade_P", "Back_N"), ("Gold_N", "Gold_P", "Back_N") })
        {
            Click(open);
            Assert.True(Showing(panel));
            Assert.False(Showing("Main_P"));
            Click(back);
            Assert.True(Showing("Main_P"));
            Assert.False(Showing(panel));
        }
    }

    [Fact]
    public void ShopAdAndNoticeFlagsHideTheirEntries()
    {
        Begin(() =>
        {
            LorbetraPay.Instance.isShowShop = "0";
            LorbetraPay.Instance.isShowAD = "0";
            LorbetraPay.Instance.isShowNotice = "0";
        });
        // Other tests see NoticeText after waiting one second, so a two-second wait shows that the
        // notice is hidden rather than late.
        Program.Wait(2f);
        Assert.Null(Shown<Button>("Gold_N"));
        Assert.Null(Shown<Button>("AD_N"));
        Assert.Null(Shown<Text>("NoticeText"));
        // Store_N has no flag of its own, so it still shows.
        Assert.NotNull(Shown<Button>("Store_N"));
    }

    [Fact]
    public void MuteTurnsSoundOffAndOnWithItsIcon()
    {
        Begin();
        SoundManager sound = GlobalManager.Instance.SoundManager;
        Click("Mute_N");
        Assert.False(sound.isSound);
        Assert.Equal("main_btn_soundoff", Shown<Image>("Mute_N").sprite.name);
        // With sound off, no audio source under the SoundManager may be playing. Turning sound
        // back on must loop the Bgm clip.
        Assert.DoesNotContain(sound.GetComponentsInChildren<AudioSource>(), source => source.isPlaying);
        Click("Mute_N");
        Assert.True(sound.isSound);
        Assert.Equal("main_btn_soundon", Shown<Image>("Mute_N").sprite.name);
        Assert.Contains(sound.GetComponentsInChildren<AudioSource>(), source => source.isPlaying && source.loop && source.clip.name == "Bgm");
    }

    [Fact]
    public void NoticePagesToTheGiftWhosePaidBuyGrantsIt()
    {
        Begin();
        Program.Wait(1f);
        // The notice has two pages. ClickBtn turns the page, and on the last page it closes the
        // text and leaves the gift button WBtn.
        Assert.Equal("Notice page 1", TextOf("NoticeText"));
        Click("ClickBtn");
        Assert.Equal("Notice page 2", TextOf("NoticeText"));
        Click("ClickBtn");
        Assert.Null(Shown<Text>("NoticeText"));
        AndroidJavaObject.paid = true;
        Click("WBtn");
        // A paid gift adds 100 gold, so 1000 becomes 1100 in both the saved data and the label,
        // and the gift button goes away.
        Assert.Equal(1100, Gold);
        Assert.Equal("1100", TextOf("GoldNum_N"));
        Assert.Null(Shown<Button>("WBtn"));
    }

    [Fact]
    public void UnpaidGiftOnlyClosesTheNotice()
    {
        Begin();
        Program.Wait(1f);
        Click("ClickBtn");
        Click("ClickBtn");
        Click("WBtn");
        Assert.Null(Shown<Button>("WBtn"));
        // Unpaid, the gift button still closes, but gold stays at 1000.
        Assert.Equal(1000, Gold);
    }

    [Fact]
    public void ExitQuitsAtOnceWithTheNoticeOff()
    {
        Begin(() => LorbetraPay.Instance.isShowNotice = "0");
        Click("Exit_N");
        Assert.True(Engine.Quitted);
    }

    [Fact]
    public void ExitWithTheNoticeOnQuitsAfterTheGiftNotice()
    {
        Begin();
        Click("Exit_N");
        // With the notice on, Exit first shows the gift notice. The quit only happens once WBtn is
        // clicked, here after a paid buy.
        Assert.False(Engine.Quitted);
        AndroidJavaObject.paid = true;
        Click("WBtn");
        Assert.True(Engine.Quitted);
    }

    [Fact]
    public void PaidAdGrantsItsReward()
    {
        Begin();
        AndroidJavaObject.paid = true;
        Click("AD_N");
        // The paid ad also adds 100 gold.
        Assert.Equal("1100", TextOf("GoldNum_N"));
    }

    [Fact]
    public void TheGameIsReadBackWhenTheGameStartsAgain()
    {
        Begin();
        Click("Upgrade_N");
        // Buying the first control upgrade costs 200: gold falls from 1000 to 800.
        Click("Control_Btn_N");
        // Started again without DeleteAll, so the 800 gold and control level 1 must come back from
        // the saved prefs, which only Begin clears.
        Program.Start();
        Program.Wait(3f);
        Assert.Equal("800", TextOf("GoldNum_N"));
        Assert.Equal(1, PlayerData.GetControlLevel());
    }
}
