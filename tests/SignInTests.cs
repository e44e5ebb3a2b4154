/*
 * Checks the daily sign-in panel's rewards by seeding its PlayerPrefs count and last date before
 * Begin. Each test then clicks SignBtn and reads gold, skins and the saved count.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SignInTests : GameTest
{
    /// <summary>
    /// Stores a sign count and a last sign date under the panel's own PlayerPrefs keys.
    /// </summary>
    static void Signed(int days, DateTime last)
    {
        PlayerPrefs.SetInt(JALRITIA_LoginDayUI.SignNumPrefs, days);
        PlayerPrefs.SetString(JALRITIA_LoginDayUI.SignDataPrefs, last.ToString());
    }

    [Fact]
    public void SigningGivesTheDaysGoldOnceADay()
    {
        Begin();
        Click("SignBtn");
        // Day one adds 20 gold and closes the panel.
        Assert.Equal("1020", TextOf("GoldNum_N"));
        Assert.Null(Shown<JALRITIA_LoginDayUI>("LoginDay"));

        SceneManager.LoadScene("Menu");
        // Reloading Menu brings the panel back, but SignBtn can't be clicked again the same day,
        // and gold stays 1020.
        Program.Wait(0.1f);
        Assert.NotNull(Shown<JALRITIA_LoginDayUI>("LoginDay"));
        Assert.False(Program.Click("SignBtn"));
        Assert.Equal(1020, Gold);
    }

    [Fact]
    public void TheSeventhDayGivesSkinThree()
    {
        // another day of this week
        DateTime today = DateTime.Today;
        // Monday is treated as the week's start, so its yesterday would fall in an earlier week;
        // tomorrow is used instead.
        DateTime other = today.DayOfWeek == DayOfWeek.Monday ? today.AddDays(1) : today.AddDays(-1);
        Begin(() => Signed(6, other));
        Click("SignBtn");
        Assert.True(PlayerData.HasSkin(3));
        // The seventh day grants skin 3 and no gold.
        Assert.Equal(1000, Gold);
    }

    [Fact]
    public void ANewWeekStartsOver()
    {
        // A date a week back starts a new week: day one's 20 gold and a count of 1.
        Begin(() => Signed(3, DateTime.Today.AddDays(-7)));
        Click("SignBtn");
        Assert.Equal(1020, Gold);
        Assert.Equal(1, PlayerPrefs.GetInt(JALRITIA_LoginDayUI.SignNumPrefs));

        // the empty date that test mode saves when its date is left blank
        Begin(() => PlayerPrefs.SetString(JALRITIA_LoginDayUI.SignDataPrefs, ""));
        // An empty saved date also counts as day one.
        Click("SignBtn");
        Assert.Equal(1020, Gold);
    }

    [Fact]
    public void CloseClosesWithoutSigning()
    {
        Begin();
        Click("LoginCloseBtn");
        Assert.Null(Shown<JALRITIA_LoginDayUI>("LoginDay"));
        Assert.Equal(1000, Gold);
    }
}
