using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// Skin shop. Drone_&lt;n&gt;_N buttons choose a skin, and State_&lt;n&gt;_N objects show its
/// price, owned or equipped tag.
/// </summary>
public class StorePanelController: PanelManager {
	private StorePanelLogic logic;

	// Use this for initialization
	void Awake() {

	}

	// Use this for initialization
	void Start() {
		// gather all the game objects
		ChildrenRegister();
		// set Logic
		logic = new StorePanelLogic();
		// bind all function to buttons
		BindFunctions();
	}

	// Update is called once per frame
	void Update() {
		
	}

	private void BindFunctions() {
		AddButtonListener("Back_N", logic.BackToMainMenu);
		AddButtonListener("Buy_N", logic.Buy);
		AddButtonListener("Gold_N", logic.SwitchToGoldPanel);
		// Animate buy button
		GetWidget("Buy_Circle_N").GetComponent<WidgetsBehaviour>().WidgetScaleAnimate(1.2f, 3f, 0.5f);
		// Set skins
		Transform[] transforms = gameObject.GetComponentsInChildren<Transform>();
		// States are stored in hierarchy order, and StorePanelLogic uses list position as the skin
		// id, so State objects must be ordered by id.
		System.Collections.Generic.List<GameObject> states = new System.Collections.Generic.List<GameObject>();
		for (int i = 0; i < transforms.Length; i++) {
			if (transforms[i].name.EndsWith("_N")) {
				if (transforms[i].name.StartsWith("Drone_")) {
					// Every Drone_..._N object is bound as a button.
					AddButtonListener(transforms[i].name, logic.ChooseItem, transforms[i].name);
				}
				if (transforms[i].name.StartsWith("State_")) {
					states.Add(transforms[i].gameObject);
				}
			}
		}
		logic.SetStatesObj(states);
	}

	public override void OnActive() {
		logic.SetGoldState();
		// Callbacks are cleared before sending, as on the other panels.
		LorbetraPay.NoPaySdkCallback = null;
		LorbetraPay.PaySuccessCallback = null;
		LorbetraPay.Instance.u3dToJava_msg("101");
	}
}
