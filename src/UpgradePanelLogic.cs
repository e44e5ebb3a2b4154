/*
 * Shows and buys the drone's three upgrades: control, life and armor. The constructor looks up the
 * labels, buttons and bar images on Upgrade_P. SetState fills in the gold label, bar fills, next
 * level numbers and prices from PlayerData and the DataHolder tables, then calls SetBtns. Each
 * level-up handler reads the price back from its price label, spends gold, raises the level
 * through PlayerData and calls SetState again to redraw.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UpgradePanelLogic
{
    Text goldNum;
    Text control_price;
    Text control_level;
    Text life_level;
    Text life_price;
    Text armor_price;
    Text armor_level;

    Button controlBtn;
    Button lifeBtn;
    Button armorBtn;

    /// <summary>
    /// The controller creates this in Start, right after ChildrenRegister, and each lookup below
    /// goes through UIManager by panel and widget name.
    /// </summary>
    public UpgradePanelLogic()
    {
        goldNum = UIManager.Instance.GetWidget("Upgrade_P", "GoldNum_N").GetComponent<Text>();
        control_level = UIManager.Instance.GetWidget("Upgrade_P", "Control_Level_N").GetComponent<Text>();
        control_price = UIManager.Instance.GetWidget("Upgrade_P", "Control_Price_N").GetComponent<Text>();
        life_level = UIManager.Instance.GetWidget("Upgrade_P", "Life_Level_N").GetComponent<Text>();
        life_price = UIManager.Instance.GetWidget("Upgrade_P", "Life_Price_N").GetComponent<Text>();
        armor_price = UIManager.Instance.GetWidget("Upgrade_P", "Armor_Price_N").GetComponent<Text>();
        armor_level = UIManager.Instance.GetWidget("Upgrade_P", "Armor_Level_N").GetComponent<Text>();

        controlBtn = UIManager.Instance.GetWidget("Upgrade_P", "Control_Btn_N").GetComponent<Button>();
        lifeBtn = UIManager.Instance.GetWidget("Upgrade_P", "Life_Btn_N").GetComponent<Button>();
        armorBtn = UIManager.Instance.GetWidget("Upgrade_P", "Armor_Btn_N").GetComponent<Button>();
        ctrl = UIManager.Instance.GetWidget("Upgrade_P", "Control_Bar_N").GetComponent<Image>();
        hp = UIManager.Instance.GetWidget("Upgrade_P", "Life_Bar_N").GetComponent<Image>();
        armor = UIManager.Instance.GetWidget("Upgrade_P", "Armor_Bar_N").GetComponent<Image>();

    }

    public void ShowMainPanel()
    {
        GlobalManager.Instance.SoundManager.PlaySound("Btn", false);
        UIManager.Instance.SwitchPanel("Upgrade_P", "Main_P");
    }

    public void SetState()
    {
        goldNum.text = PlayerData.gameData.gold;
        // set lvl
        ctrl.fillAmount = (float)PlayerData.gameData.ctrlLev / bar;
        hp.fillAmount = (float)PlayerData.gameData.lifeLev / bar;
        armor.fillAmount = (float)PlayerData.gameData.armorLev / bar;

        // Example: a control table with 5 entries at control level 2 gives 2 < 4, so the label
        // shows 3 and the price comes from control[2]. At level 4 the test fails, so the label
        // shows 5 and the price shows "-".
        if (PlayerData.GetControlLevel() < GlobalManager.Instance.DataHolder.control.Count - 1)
        {
            control_level.text = (PlayerData.GetControlLevel() + 1).ToString();
            // The price index comes from parsing back the label just written, so it equals the
            // current level.
            control_price.text = GlobalManager.Instance.DataHolder.control[int.Parse(control_level.text) - 1].price;
        }
        else
        {

            control_level.text = GlobalManager.Instance.DataHolder.control.Count.ToString();
            // "-" marks that no further upgrade is available.
            control_price.text = "-";
            controlBtn.interactable = false;
        }

        if (PlayerData.GetHPLevel() < GlobalManager.Instance.DataHolder.hp.Count - 1)
        {
            life_level.text = (PlayerData.GetHPLevel() + 1).ToString();
            life_price.text = GlobalManager.Instance.DataHolder.hp[int.Parse(life_level.text) - 1].price;
        }
        else
        {
            life_level.text = GlobalManager.Instance.DataHolder.hp.Count.ToString();
            life_price.text = "-";
            lifeBtn.interactable = false;
        }

        if (PlayerData.GetArmorLevel() < GlobalManager.Instance.DataHolder.armor.Count - 1)
        {
            armor_level.text = (PlayerData.GetArmorLevel() + 1).ToString();
            armor_price.text = GlobalManager.Instance.DataHolder.armor[int.Parse(armor_level.text) - 1].price;
        }
        else
        {

            armor_level.text = GlobalManager.Instance.DataHolder.armor.Count.ToString();
            armor_price.text = "-";
            armorBtn.interactable = false;
        }
        SetBtns();
    }

    public void ControlLevelUp()
    {
        GlobalManager.Instance.SoundManager.PlaySound("Btn", false);

        // The price is parsed from the label, so SetState must have run first; gold is parsed from
        // its string on each click.
        if (int.Parse(PlayerData.gameData.gold) >= int.Parse(control_price.text))
        {
            PlayerData.SpendGold(int.Parse(control_price.text));
            PlayerData.ControlLevelUp();

            // Redraws so that the level, price and bars show the new level.
            SetState();
        }
        else
        {
            // Not enough gold: shows a pop-up whose callback does nothing.
            JALRITIA_Manager.Instance.ShowPop("   ", () =>
            {
                return;
            });
        }
    }

    public void HPLevelUp()
    {
        GlobalManager.Instance.SoundManager.PlaySound("Btn", false);

        if (int.Parse(PlayerData.gameData.gold) >= int.Parse(life_price.text))
        {
            PlayerData.SpendGold(int.Parse(life_price.text));
            PlayerData.HPLevelUp();

            SetState();
        }
        else
        {
            JALRITIA_Manager.Instance.ShowPop("   ", () =>
            {
                return;
            });
        }
    }

    public void ArmorLevelUp()
    {
        GlobalManager.Instance.SoundManager.PlaySound("Btn", false);

        Debug.Log("armor" + int.Parse(armor_price.text));

        if (int.Parse(PlayerData.gameData.gold) >= int.Parse(armor_price.text))
        {
            PlayerData.SpendGold(int.Parse(armor_price.text));
            PlayerData.ArmorLevelUp();

            SetState();
        }
        else
        {
            JALRITIA_Manager.Instance.ShowPop("   ", () =>
            {
                return;
            });
        }
    }

    public void SwitchToGoldPanel()
    {
        // Switches straight to the gold panel, without the button sound played by the other
        // handlers.
        UIManager.Instance.SwitchPanel("Upgrade_P", "Gold_P");
    }
}
