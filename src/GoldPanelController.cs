using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// Coin store panel. It binds one listener per coin pack button and gives the logic the buttons'
/// parents as marker anchors.
/// </summary>
public class GoldPanelController: PanelManager {
	// logic obj related to this controller
	private GoldPanelLogic logic;

	// Use this for initialization
	void Start() {
		// gather all the game objects
		ChildrenRegister();
		// set Logic
		logic = new GoldPanelLogic();
		// bind all function to buttons
		BindFunctions();
	}

	// Update is called once per frame
	void Update() {
			
	}

	private void BindFunctions() {
		AddButtonListener("Back_N", logic.BackToMainMenu);
		AddButtonListener("Buy_N", logic.BuyGold);
		// Animate buy button
		GetWidget("Buy_Circle_N").GetComponent<WidgetsBehaviour>().WidgetScaleAnimate(1.2f, 3f, 0.5f);
		// Get positions info
		System.Collections.Generic.List<Transform> pos = new System.Collections.Generic.List<Transform>();
		// GetComponentsInChildren skips inactive children by default, so a hidden pack gets no
		// listener and no slot.
		Button[] btns = gameObject.GetComponentsInChildren<Button>();
		for (int i = 0; i < btns.Length; i++) {
			if (btns[i].name.StartsWith("GoldBtn_") && btns[i].name.EndsWith("_N")) {
				AddButtonListener(btns[i].name, logic.ChooseGold, btns[i].name);
				// List order follows hierarchy order, and GoldPanelLogic.index indexes this list,
				// so the numbers in pack names must match their order.
				pos.Add(btns[i].transform.parent);
			}
		}
		logic.SetPos(pos);
	}

	// Update gold num when bought
	public void UpdateGoldNum() {
		logic.GoldNumUpdate();
	}

	public override void OnActive() {
		logic.GoldNumUpdate();
		// Resetting to 1 selects the second slot each time the panel opens, so at least two packs
		// are needed.
		logic.index = 1;
		logic.SetState();
	}
}
