/*
 * Builds and refreshes the level-select grid. AddLevels creates twelve buttons from one prefab
 * under Content_N. It fills in each button's number, picture, star sprite and best time, and wires
 * each button to ChooseLevel with its zero-based index. InvalidateLevel then locks or unlocks
 * every button from GlobalManager's availability. Play loads the scene named after the chosen
 * level asynchronously and hands the operation to GlobalManager, where the loading panel's slider
 * polls it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelPanelLogic {
	// level selected
	private int level;
	private Text goldNum;
	private List<Sprite> stars;
	private GameObject content;
	private List<Button> allLevelBtn = new List<Button>();

	// Initialize utils with the panel info
	public LevelPanelLogic() {
		goldNum = UIManager.Instance.GetWidget("Level_P", "GoldNum_N").GetComponent<Text>();
		content = UIManager.Instance.GetWidget("Level_P", "Content_N");
		// Four star sprites; GetStarByLevel's result indexes this list directly, so it has to be
		// in the range 0 to 3.
		stars = UIManager.Instance.GetSpritesByPath("Sprites/level/level_pic_star", 4);
	}

	public void BackToMainMenu() {
		GlobalManager.Instance.SoundManager.PlaySound("Btn", false);
		UIManager.Instance.SwitchPanel("Level_P", "Main_P");
	}

	// Level scenes' local physical path
	public void Play() {
		// For level 3 this gives "Level_3"; the number is zero-based, like the button names.
		string path = "Level_" + level;
		// Stored on GlobalManager so the loading panel's Update can read its progress.
		GlobalManager.Instance.async = SceneManager.LoadSceneAsync(path);
		GlobalManager.Instance.level = level;
		GlobalManager.Instance.SoundManager.PlaySound("Btn", false);
		GlobalManager.Instance.SoundManager.SoundPause("Bgm");
		UIManager.Instance.SwitchPanel("Level_P", "Loading_P");

        // Both callbacks are cleared before the message, so no handler set by an earlier screen is
        // left in place for it.
        LorbetraPay.NoPaySdkCallback = null;
        LorbetraPay.PaySuccessCallback = null;
        LorbetraPay.Instance.u3dToJava_msg("111");
    }

	public void ChooseLevel(int level) {
		GlobalManager.Instance.SoundManager.PlaySound("Btn", false);
		this.level = level;
	}

	// gets level num from string like "Level_1_N"
	public int GetLevel(string param) {
		string[] split = param.Split('_');
		// For "Level_5_Btn_N" the second part is "5", so this returns 5; a name without a number
		// there makes int.Parse throw.
		int level = int.Parse(split[1]);
		Debug.Log("split"+ level);
		return level;
	}

	public void SetGoldState() {
		goldNum.text = PlayerData.gameData.gold;
	}

	// Add levels
	public void AddLevels() {
		string fixPrefix = "Level_";
		string fixPostfix = "_Btn_N";
		List<Sprite> images = UIManager.Instance.GetSpritesByPath("Sprites/level/level_pic_l", 12);
		// add the levels
		for (int i = 0; i < 12; ++i) {
			Object prefab = Resources.Load("Prefabs/Menu/Level_0_Btn_N");
			GameObject level = Object.Instantiate(prefab, content.transform) as GameObject;
			level.name = fixPrefix + i.ToString() + fixPostfix;
			// set txt
			Text txt = level.transform.Find("Level_Txt_N").GetComponent<Text>();
			txt.text = (i + 1).ToString();
			// set img
			Image img = level.transform.Find("Level_Img_N").GetComponent<Image>();
			img.sprite = images[i];
			// set star
			Image starImg = level.transform.Find("Star_N").GetComponent<Image>();
			starImg.sprite = stars[GlobalManager.Instance.GetStarByLevel(i)];
			// set best time
			Text bestTime = level.transform.Find("BestTime").GetComponent<Text>();
			// A best time of 0 means none has been recorded, shown as "--:--".
			if (GlobalManager.Instance.GetBestByLevel(i) == 0) {
				bestTime.text = "--:--";
			}
			else {
				bestTime.text = UIManager.Instance.TimeFormat(GlobalManager.Instance.GetBestByLevel(i));
			}
			Button btn = level.GetComponent<Button>();
			// Copies i so that each lambda captures its own value; capturing the for-loop variable
			// itself would give every button the final value 12.
			int tmp = i;
			btn.onClick.AddListener(() => {
				ChooseLevel(tmp);
			});
			// The position in allLevelBtn equals the level index, and InvalidateLevel relies on
			// that when it calls GetLevelAvailable(i).
			allLevelBtn.Add(btn);
		}
		// invaliate levels
		InvalidateLevel();
	}

	// invalidate levels
	public void InvalidateLevel() {
		// Locked levels lose their number text, and open levels show it and lose their Lock child.
		for (int i = 0; i < allLevelBtn.Count; ++i) {
			if (GlobalManager.Instance.GetLevelAvailable(i) == false) {
				allLevelBtn[i].interactable = false;
				allLevelBtn[i].transform.Find("Level_Txt_N").gameObject.SetActive(false);
			}
			else {
				allLevelBtn[i].interactable = true;
				allLevelBtn[i].transform.Find("Lock").gameObject.SetActive(false);
				allLevelBtn[i].transform.Find("Level_Txt_N").gameObject.SetActive(true);
				// set best time
				Text bestTime = allLevelBtn[i].transform.Find("BestTime").GetComponent<Text>();
				if (GlobalManager.Instance.GetBestByLevel(i) == 0) {
					bestTime.text = "--:--";
				}
				else {
					bestTime.text = UIManager.Instance.TimeFormat(GlobalManager.Instance.GetBestByLevel(i));
				}
				Image starImg = allLevelBtn[i].transform.Find("Star_N").GetComponent<Image>();
				starImg.sprite = stars[GlobalManager.Instance.GetStarByLevel(i)];
			}
		}
	}
}
