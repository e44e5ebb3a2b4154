using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Main menu. It hides the shop and ad entries by remote flags, starts idle animations and shows a
/// notice after 1.5 seconds.
/// </summary>
public class MainPanelController: PanelManager {
	private MainPanelLogic logic;

	// Use this for initialization
	void Awake() {

	}

	// Use this for initialization
	void Start() {
		// gather all the game objects
		ChildrenRegister();
		// set Logic
		logic = new MainPanelLogic();
		// hide the gold panal if refused to show
		if (LorbetraPay.Instance.isShowShop == "0") {
			// Only the exact string "0" hides the entry, and any other value leaves it shown.
			GetWidget("Gold_N").SetActive(false);
		}
		if (LorbetraPay.Instance.isShowAD == "0") {
			GetWidget("AD_N").SetActive(false);
		}
		// bind all function to buttons
		BindFunctions();
		// Set curr panel
		UIManager.Instance.SetPresentPanel("Main_P");
		//Animation
		BindAnimation();
		// Animate the showing of notice
		Invoke("Notice", 1.5f);
		
	}

	// Update is called once per frame
	void Update() {
		
	}

	/// <summary>
	/// Called by name through Invoke, so renaming this method silently breaks the call.
	/// </summary>
	private void Notice() {
		// The notice shows unless the flag is exactly "0".
		if (LorbetraPay.Instance.isShowNotice != "0") {
			JALRITIA_Manager.Instance.ShowNotice(() => {
				PlayerData.SetBuyType("0");
				LorbetraPay.PaySuccessCallback = PlayerData.GiftGold;
				LorbetraPay.Instance.u3dToJava_msg("90");
			}, 0);
		}
	}

	// Bind controllor function to all the button events
	private void BindFunctions() {
		// update logics from logic object
		AddButtonListener("Level_N", logic.ShowLevelPanel);
		// Listeners are still bound on hidden entries, but an inactive button cannot be clicked.
		AddButtonListener("Store_N", logic.ShowStorePanel);
		AddButtonListener("Gold_N", logic.ShowToGoldPanel);
		AddButtonListener("Mute_N", logic.SetSound);
		AddButtonListener("Exit_N", logic.Exit);
		AddButtonListener("AD_N", logic.AD);
		AddButtonListener("Upgrade_N", logic.ShowUpgradePanel);

	}

	// Animation binding
	private void BindAnimation() {
		// The different durations and delays keep the widgets moving out of step.
		GetWidget("Drone_N").GetComponent<WidgetsBehaviour>().WidgetMoveAround(0, 15f, 4f, 0f);
		GetWidget("Store_Img_N").GetComponent<WidgetsBehaviour>().WidgetMoveAround(0f, 10f, 2.4f, 0.3f);
		GetWidget("Level_Img_N").GetComponent<WidgetsBehaviour>().WidgetScaleAnimate(1.1f, 4f, 0.5f);
		GetWidget("Upgrade_Img_N").GetComponent<WidgetsBehaviour>().WidgetMoveAround(0, -6f, 3.6f, 0.6f);
		GetWidget("AD_Img_N").GetComponent<WidgetsBehaviour>().WidgetMoveAround(3f, 0f, 5f, 0.1f);
		GetWidget("Gold_Img_N").GetComponent<WidgetsBehaviour>().WidgetMoveAround(-2.4f, 0f, 5.4f, 1f);
	}

	public override void OnActive() {
		// Runs on activation to pick up sound and coin changes made on other panels.
		logic.SetState();
	}

	// Update the gold number
	public void UpdateGold() {
		logic.SetState();
	}
}
