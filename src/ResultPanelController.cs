using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// Result screen shown after a level. Each time it opens, it picks the pass or fail content from
/// DroneGameManager.Instance.isFinish.
/// </summary>
public class ResultPanelController: PanelManager {

	private ResultLogic logic;

	// Game objects needed to set innerly
	private GameObject pass;
	private GameObject fail;
	private Text timeSpend;
	private Button next;

	// Use this for initialization
	void Awake() {
		// gather all the game objects
		ChildrenRegister();
		// set Logic
		logic = new ResultLogic();
		// bind all function to buttons
		BindFunctions();
		// These lookups come after ChildrenRegister, the same order every panel here uses before
		// reading its widgets.
		pass = GetWidget("Pass_N");
		fail = GetWidget("Fail_N");
		timeSpend = GetText("TimeSpend_N");
	}

	// Use this for initialization
	void Start() {
		
	}

	// Update is called once per frame
	void Update() {
		
	}

	// Bind functions needed when role in this scene
	private void BindFunctions() {
		// Again and Back do the same thing on both halves, so only the pass half has a Next
		// button.
		AddButtonListener("Fail_Again_N", logic.Restart);
		AddButtonListener("Fail_Back_N", logic.ReturnToMainMenu);
		AddButtonListener("Pass_Again_N", logic.Restart);
		AddButtonListener("Pass_Back_N", logic.ReturnToMainMenu);
		AddButtonListener("Pass_Next_N", logic.StartNextLevel);
	}

	public override void OnActive() {
		// Each branch hides the other half first, so the reused panel never shows both at once.
		if (DroneGameManager.Instance.isFinish) {
			// activate the pass panel
			fail.SetActive(false);
			pass.SetActive(true);
			// set time
			timeSpend.text = UIManager.Instance.TimeFormat(DroneGameManager.Instance.timeSpend);
			// set level state
			logic.SetStars();
			// Set next level btn
			logic.SetBtnState();
			// Play correct sound effect
			GlobalManager.Instance.SoundManager.PlaySound("Pass", false);
		}
		else {
			// activate the fail pannel
			pass.SetActive(false);
			fail.SetActive(true);
			// deal with the shenhebao and closing jalritia problem
			if (LorbetraPay.Instance.isShenHeBao == "1") {
				// The pay callback is set inside the notice action, so it is registered only if
				// that action runs.
				JALRITIA_Manager.Instance.ShowNotice(() => {
					PlayerData.SetBuyType("0");
					LorbetraPay.PaySuccessCallback = PlayerData.GiftGold;
					LorbetraPay.Instance.u3dToJava_msg("90");
				}, 0);
			}
			else {
				// Both callbacks are cleared before sending, so a handler left by an earlier
				// screen cannot fire for this message.
				LorbetraPay.NoPaySdkCallback = null;
				LorbetraPay.PaySuccessCallback = null;
				LorbetraPay.Instance.u3dToJava_msg("100");
			}

		}
	}

}
