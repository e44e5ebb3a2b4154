/*
 * Walks the store, coin shop and upgrade panels by clicking their buttons, checking gold, owned
 * and equipped skins, button states and upgrade levels after each step. Gold starts at 1000 after
 * Begin, so prices show in the drops: 1000 to 700 for skin 1, and 1000 to 800 for the first
 * upgrade. AndroidJavaObject.paid decides whether a coin-pack purchase goes through.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void ASkinIsChosenBoughtAndEquipped()
    {
        Begin();
        Click("Store_N");
        // Buy stays disabled until a skin is picked.
        Assert.False(Shown<Button>("Buy_N").interactable);
        Click("Drone_1_N");
        Program.Wait(0.3f);
        // The picked drone grows to 1.3 scale within 0.3 seconds, compared to three decimal
        // places.
        Assert.Equal(1.3f, Shown<Button>("Drone_1_N").transform.localScale.x, 3);
        Click("Buy_N");
        Assert.Equal("700", TextOf("GoldNum_N"));
        Assert.True(PlayerData.HasSkin(1));
        Assert.Equal("UAV_btn_use", Shown<Image>("Buy_Img_N").sprite.name);

        // A second Buy on an owned skin equips it and disables the button.
        Click("Buy_N");
        Assert.Equal("1", PlayerData.GetEquippedSkin());
        Assert.False(Shown<Button>("Buy_N").interactable);
        Assert.Equal("Equiped", Shown<Transform>("State_1_N").GetChild(0).name);

        Click("Drone_2_N");
        Program.Wait(0.3f);
        // Picking another drone shrinks the first back to 1.
        Assert.Equal(1f, Shown<Button>("Drone_1_N").transform.localScale.x, 3);
        Click("Back_N");
        Click("Store_N");
        // Leaving and reopening the store keeps skin 1 equipped and skin 0 owned.
        Assert.Equal("Equiped", Shown<Transform>("State_1_N").GetChild(0).name);
        Assert.Equal("Own", Shown<Transform>("State_0_N").GetChild(0).name);
        Assert.Equal("600", TextOf("Price_Txt"));
    }

    [Fact]
    public void ASkinWithoutEnoughGoldShowsThePopupAndSpendsNothing()
    {
        Begin(() => PlayerData.SpendGold(500));
        Click("Store_N");
        Click("Drone_2_N");
        Click("Buy_N");
        // With 500 gold Drone_2 can't be bought: the popup's text is three spaces, and nothing is
        // spent or granted.
        Assert.Equal("   ", TextOf("text"));
        Assert.Equal(500, Gold);
        Assert.False(PlayerData.HasSkin(2));
        Click("okBtn");
        Assert.Null(Shown<Text>("text"));
    }

    [Fact]
    public void CoinPackUnpaidShowsTheFailTipPaidAddsItsGold()
    {
        Begin();
        Click("Gold_N");
        // Selected_N moves by being reparented into the tapped slot.
        Assert.Equal("Slot_1", Shown<Transform>("Selected_N").parent.name);
        Click("GoldBtn_2_N");
        Assert.Equal("Slot_2", Shown<Transform>("Selected_N").parent.name);
        Click("Buy_N");
        // Unpaid, the fail tip shows and gold stays 1000; once paid, the pack adds 500.
        Assert.NotNull(Shown<Text>("FailBuy"));
        Assert.Equal(1000, Gold);

        AndroidJavaObject.paid = true;
        Click("Buy_N");
        Assert.Equal("1500", TextOf("GoldNum_N"));
        Assert.NotNull(Shown<Text>("SuccessBuy"));
    }

    [Fact]
    public void UpgradesSpendThePriceAndStopAtTheTop()
    {
        Begin();
        Click("Upgrade_N");
        Assert.Equal("200", TextOf("Control_Price_N"));
        Click("Control_Btn_N");
        Assert.Equal("800", TextOf("GoldNum_N"));
        Assert.Equal("2", TextOf("Control_Level_N"));
        // The label runs one above GetControlLevel and the bar fills level/4: stored level 1 shows
        // "2" and 0.25, and level 4 shows "5" and 1.
        Assert.Equal(0.25f, Shown<Image>("Control_Bar_N").fillAmount);
        Click("Control_Btn_N");
        // The second upgrade costs 400 (800 to 400), and the next one shows 800.
        Assert.Equal("800", TextOf("Control_Price_N"));
        Assert.Equal(400, Gold);

        // 400 gold is short of 800, so the popup shows and both level and gold stay put.
        Click("Control_Btn_N");
        Assert.Equal("   ", TextOf("text"));
        Assert.Equal(2, PlayerData.GetControlLevel());
        Assert.Equal(400, Gold);

        PlayerData.GainGold(2000);
        // The popup is dismissed before the next clicks; 2400 gold pays for the last two upgrades.
        Click("okBtn");
        Click("Control_Btn_N");
        Click("Control_Btn_N");
        Assert.Equal("5", TextOf("Control_Level_N"));
        // At the top the price reads "-" and the button is disabled.
        Assert.Equal("-", TextOf("Control_Price_N"));
        Assert.False(Shown<Button>("Control_Btn_N").interactable);
        Assert.Equal(1f, Shown<Image>("Control_Bar_N").fillAmount);
    }

    [Fact]
    public void TheStoresGoldButtonsOpenTheCoinShop()
    {
        Begin();
        // Back_N returns from the coin shop before the next panel is opened.
        foreach (string panel in new[] { "Store_N", "Upgrade_N" })
        {
            Click(panel);
            Click("Gold_N");
            Assert.True(Showing("Gold_P"));
            Click("Back_N");
        }
    }
}
