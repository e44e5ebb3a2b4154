/*
 * Backs the main menu. It keeps the mute button's sprite in step with the sound manager, shows the
 * gold count and switches from Main_P to the other panels. Exit and AD go through LorbetraPay,
 * setting its static callbacks before sending a message. Exit may first show a notice, whose
 * callback does the sending.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MainPanelLogic {
	private Image soundImg;
	private Sprite soundOn;
	private Sprite soundOff;
	private Button levelBtn;
	private Text goldNum;

	// Initialize utils with the panel info
	public MainPanelLogic() {
		goldNum = UIManager.Instance.GetWidget("Main_P", "GoldNum_N").GetComponent<Text>();
		soundImg = UIManager.Instance.GetWidget("Main_P", "Mute_N").GetComponent<Image>();
		soundOn = UIManager.Instance.GetSpriteByPath("Sprites/main/main_btn_soundon");
		soundOff = UIManager.Instance.GetSpriteByPath("Sprites/main/main_btn_soundoff");
	}

	// Set sound state
	public void SetSound() {
		// Toggles the sound; the sprite shows the state after the switch, not before it.
		if (GlobalManager.Instance.SoundManager.isSound) {
			GlobalManager.Instance.SoundManager.SoundOff();
			soundImg.sprite = soundOff;
		}
		else {
			GlobalManager.Instance.SoundManager.SoundOn();
			soundImg.sprite = soundOn;
		}
	}

	// Set Main panel state according to sound state
	public void SetState() {
		// set sound state
        if (GlobalManager.Instance.SoundManager.isSound) {
			// Only reads isSound, so it shows changes made elsewhere without toggling anything.
			soundImg.sprite = soundOn;
		}
		else {
			soundImg.sprite = soundOff;
		}
		// set gold Num
		goldNum.text = PlayerData.gameData.gold;
	}

	public void ShowToGoldPanel() {
		GlobalManager.Instance.SoundManager.PlaySound("Btn", false);
		UIManager.Instance.SwitchPanel("Main_P", "Gold_P");
	}

	public void ShowLevelPanel() {
		GlobalManager.Instance.SoundManager.PlaySound("Btn", false);
		UIManager.Instance.SwitchPanel("Main_P", "Level_P");
	}

	public void ShowStorePanel() {
		GlobalManager.Instance.SoundManager.PlaySound("Btn", false);
		UIManager.Instance.SwitchPanel("Main_P", "Store_P");
	}

	public void ShowUpgradePanel() {
		GlobalManager.Instance.SoundManager.PlaySound("Btn", false);
		UIManager.Instance.SwitchPanel("Main_P", "Upgrade_P");
	}

	public void Exit() {
		// With isShowNotice "0" the app exits at once. Otherwise the exit waits for the notice's
		// callback, which points both the success and the no-SDK callback at the same exit, so
		// either outcome ends the app.
		if (LorbetraPay.Instance.isShowNotice == "0") {
			LorbetraPay.Instance.u3dToJava_exit();
		}
		else {
			JALRITIA_Manager.Instance.ShowNotice(() => {
				LorbetraPay.PaySuccessCallback = LorbetraPay.Instance.u3dToJava_exit;
				LorbetraPay.NoPaySdkCallback = LorbetraPay.Instance.u3dToJava_exit;
				LorbetraPay.Instance.u3dToJava_msg("90");
			}, 1);
		}
	}

	public void AD() {
        // Only PaySuccessCallback is set here; NoPaySdkCallback keeps whatever value was last
        // assigned.
        LorbetraPay.PaySuccessCallback = PlayerData.ADGold;
        LorbetraPay.Instance.u3dToJava_msg("99");
    }

}
