using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UpgradePanelLogic {
    private Image ctrl;
    private Image hp;
    private Image armor;
    private Text goldNum;
    private Button ctrlBtn;
    private Button hpBtn;
    private Button armorBtn;
    /// <summary>
    /// This is the top level. Fill is level divided by 4, so level 2 fills half and level 4 fills
    /// fully and disables the button.
    /// </summary>
    private int bar = 4;

    public UpgradePanelLogic() {
        ctrl = UIManager.Instance.GetWidget("Upgrade_P", "Control_Bar_N").GetComponent<Image>();
        hp = UIManager.Instance.GetWidget("Upgrade_P", "Life_Bar_N").GetComponent<Image>();
        armor = UIManager.Instance.GetWidget("Upgrade_P", "Armor_Bar_N").GetComponent<Image>();
        goldNum = UIManager.Instance.GetWidget("Upgrade_P", "GoldNum_N").GetComponent<Text>();
        ctrlBtn = UIManager.Instance.GetWidget("Upgrade_P", "Control_Btn_N").GetComponent<Button>();
        hpBtn = UIManager.Instance.GetWidget("Upgrade_P", "Life_Btn_N").GetComponent<Button>();
        armorBtn = UIManager.Instance.GetWidget("Upgrade_P", "Armor_Btn_N").GetComponent<Button>();
    }

    public void ShowMainPanel() {
        UIManager.Instance.SwitchPanel("Upgrade_P", "Main_P");
    }

    public void SetState() {
        goldNum.text = PlayerData.gameData.gold;
        // set lvl
        ctrl.fillAmount = (float)PlayerData.gameData.ctrlLev / (float)bar;
        hp.fillAmount = (float)PlayerData.gameData.lifeLev / (float)bar;
        armor.fillAmount = (float)PlayerData.gameData.armorLev / (float)bar;
        SetBtns();
    }

    private void SetBtns() {
        // Buttons lock at full fill, and any level above 4 also counts as full.
        if (ctrl.fillAmount >= 1) {
            ctrlBtn.interactable = false;
        } else {
            ctrlBtn.interactable = true;
        }
        if (hp.fillAmount >= 1) {
            hpBtn.interactable = false;
        } else {
            hpBtn.interactable = true;
        }
        if (armor.fillAmount >= 1) {
            armorBtn.interactable = false;
        } else {
            armorBtn.interactable = true;
        }
    }

    public void ControlLevelUp() {
        SetState();
        // The cost is 2000 times the current level, so level 3 costs 6000. Because the level rises
        // after spending, each step costs 2000 more than the last.
        PlayerData.SpendGold(2000 * PlayerData.gameData.ctrlLev);
        SetState();
        // The level rises after the second SetState, so the bar shows the new level only on the
        // next refresh.
        PlayerData.ctrlLevelUp();
    }

    public void HPLevelUp() {
        SetState();
        PlayerData.SpendGold(2000 * PlayerData.gameData.lifeLev);
        SetState();
        PlayerData.lifeUp();
    }

    public void ArmorLevelUp() {
        SetState();
        PlayerData.SpendGold(2000 * PlayerData.gameData.armorLev);
        SetState();
        PlayerData.armorLevelUp();
    }
}
