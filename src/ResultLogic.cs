using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Actions of the result screen: play again, back to the menu, the next level.
/// </summary>
public class ResultLogic {
	// levels of the game
	private const int LevelCount = 12;

	public void Restart() {
		GlobalManager.Instance.SoundManager.PlaySound("Btn", false);
		SceneManager.LoadScene("Level_" + GlobalManager.Instance.level);
	}

	public void ReturnToMainMenu() {
		GlobalManager.Instance.SoundManager.PlaySound("Btn", false);
		GlobalManager.Instance.isMenu = true;
		GlobalManager.Instance.SoundManager.PlaySound("Bgm", true);
		SceneManager.LoadScene("Menu");
	}

	public void StartNextLevel() {
		GlobalManager.Instance.SoundManager.PlaySound("Btn", false);
		GlobalManager.Instance.level++;
		SceneManager.LoadScene("Level_" + GlobalManager.Instance.level);
	}

	// the stars of this run show
	public void SetStars() {
		for (int i = 1; i <= 3; ++i) {
			UIManager.Instance.GetWidget("Result_P", "Star_" + i + "_N").SetActive(i <= DroneGameManager.Instance.stars);
		}
	}

	// Next only when there is a next level
	public void SetBtnState() {
		UIManager.Instance.GetWidget("Result_P", "Pass_Next_N").GetComponent<Button>().interactable = GlobalManager.Instance.level + 1 < LevelCount;
	}
}
