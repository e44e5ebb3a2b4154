/*
 * Holds the three upgrade bar images and the bar length, and enables each upgrade button only
 * while its bar is below full.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class UpgradePanelLogic {
    private Image ctrl;
    private Image hp;
    private Image armor;
    /// <summary>
    /// Number of steps in a full bar; SetState divides each level by it, so level 4 gives a
    /// fillAmount of 1.
    /// </summary>
    private int bar = 4;

    /// <summary>
    /// Runs at the end of SetState, so each button's final interactable state comes from its bar's
    /// fill.
    /// </summary>
    private void SetBtns() {
        if (ctrl.fillAmount >= 1) {
            controlBtn.interactable = false;
        } else {
            controlBtn.interactable = true;
        }
        if (hp.fillAmount >= 1) {
            lifeBtn.interactable = false;
        } else {
            lifeBtn.interactable = true;
        }
        if (armor.fillAmount >= 1) {
            armorBtn.interactable = false;
        } else {
            armorBtn.interactable = true;
        }
    }
}
