/*
 * Drives the pay bridge's Java-facing callbacks and the manager's popup and buy tips through the
 * running game. It checks the displayed gold text, the stored flags, the parsed image URLs and how
 * long each overlay stays up.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PayTests : GameTest
{
    [Fact]
    public void BridgeCallbacksSetFlagsGoldAndUrls()
    {
        Begin();
        GameObject pay = GameObject.Find("LorbetraPay");
        pay.SendMessage("javaToU3d_GetGold", "3");
        Assert.Equal("1700", TextOf("GoldNum_N"));
        // A second callback with "9" leaves gold at 1700, so it adds nothing.
        pay.SendMessage("javaToU3d_GetGold", "9");
        Assert.Equal(1700, Gold);
        pay.SendMessage("javaToU3d_isShowShop", "0");
        Assert.Equal("0", LorbetraPay.Instance.isShowShop);
        // The pipe-separated string splits into two URLs in order, and isShenHeBao reads "0"
        // afterwards.
        pay.SendMessage("javaToU3d_setUrl", "http://a/1.png|http://a/2.png");
        Assert.Equal(new[] { "http://a/1.png", "http://a/2.png" }, JALRITIA_Manager.Instance.ImaUrl);
        Assert.Equal("0", LorbetraPay.Instance.isShenHeBao);
    }

    [Fact]
    public void PopupShowsItsTextAndOkRunsItsCallback()
    {
        Begin();
        int called = 0;
        JALRITIA_Manager.Instance.ShowPop("note", () => called++);
        Engine.Frame();
        Assert.Equal("note", TextOf("text"));
        Click("okBtn");
        Assert.Equal(1, called);
        Assert.Null(Shown<Text>("text"));

        // With an empty message no text element appears.
        JALRITIA_Manager.Instance.ShowPop("", () => called++);
        Engine.Frame();
        Assert.Null(Shown<Text>("text"));
    }

    [Fact]
    public void BuyTipsHideAfterTheirTime()
    {
        Begin();
        JALRITIA_Manager.Instance.ShowSuccessBuyTip();
        // The tip is still up at 1.3 seconds and gone by 1.5.
        Program.Wait(1.3f);
        Assert.NotNull(Shown<Text>("SuccessBuy"));
        Program.Wait(0.2f);
        Assert.Null(Shown<Text>("SuccessBuy"));
    }
}
