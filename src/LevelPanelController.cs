using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// Level picker. Its buttons are built once in Start, and their lock state is refreshed on every
/// activation.
/// </summary>
public class LevelPanelController: PanelManager {

	// logic object of the current panel
	private LevelPanelLogic logic;

	// Use this for initialization
	void Awake() {

	}

	// Use this for initialization
	void Start() {
		// gather all the game objects
		ChildrenRegister();
		// set Logic
		logic = new LevelPanelLogic();
		// bind all function to buttons
		BindFunctions();
	}

	// Update is called once per frame
	void Update() {
		
	}

	// Bind controllor function to all the button events
	private void BindFunctions() {
		AddButtonListener("Return_N", logic.BackToMainMenu);
		AddButtonListener("Play_N", logic.Play);
		// Add levels
		logic.AddLevels();
	}

	/// <summary>
	/// Disables buttons by name. The level number comes from "Level_&lt;n&gt;_Btn_N" through
	/// GetLevel.
	/// </summary>
	private void SetAllLevelBtn() {
		// set all buttons
		Transform[] transforms = this.GetComponentsInChildren<Transform>();
		foreach (Transform item in transforms) {
			if (item.name.StartsWith("Level_") && item.name.EndsWith("_Btn_N")) {
				Button btn = item.GetComponent<Button>();
				int level = logic.GetLevel(item.name);
				if (PlayerData.IsLevelAvailable(level) == false) {
					btn.interactable = false;
					
				}
			}
		}
	}

	public override void OnActive() {
		// Refreshing here picks up coins, stars and unlocks earned since the buttons were built.
		logic.SetGoldState();
		logic.InvalidateLevel();
	}
}
