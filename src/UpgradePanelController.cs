using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// Upgrade screen with three stat bars, each with its own level-up button.
/// </summary>
public class UpgradePanelController: PanelManager {

    UpgradePanelLogic logic;

    // Use this for initialization
    void Start() {
        // gather all the game objects
        ChildrenRegister();
        // set Logic
        logic = new UpgradePanelLogic();
        // bind all function to buttons
        BindFunctions();
    }

    // Update is called once per frame
    void Update() {

    }

    private void BindFunctions() {
        AddButtonListener("Back_N", logic.ShowMainPanel);
        AddButtonListener("Gold_N", logic.SwitchToGoldPanel);
        AddButtonListener("Control_Btn_N", logic.ControlLevelUp);
        AddButtonListener("Life_Btn_N", logic.HPLevelUp);
        AddButtonListener("Armor_Btn_N", logic.ArmorLevelUp);
    }

    public override void OnActive()
    {
        // Refreshes on activation so the bars match levels changed elsewhere.
        logic.SetState();
    }
}
