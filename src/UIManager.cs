using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One per scene, on the canvas: it knows the scene's panels (the children named "_P"), switches
/// between them and hands out their widgets and the sprites.
/// </summary>
public class UIManager: MonoBehaviour {
	public static UIManager Instance;

	private Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();
	// the panel to leave showing once every panel has run its Start
	private string present;

	void Awake() {
		Instance = this;
		foreach (Transform child in GetComponentsInChildren<Transform>(true)) {
			if (child.name.EndsWith("_P")) {
				panels[child.name] = child.gameObject;
			}
		}
	}

	// all Start calls come before the first Update, so the other panels hide here
	void Update() {
		if (present != null) {
			foreach (GameObject panel in panels.Values) {
				panel.SetActive(panel.name == present);
			}
			present = null;
		}
	}

	public GameObject GetPanel(string name) {
		return panels[name];
	}

	public GameObject GetWidget(string panel, string widget) {
		return panels[panel].GetComponent<PanelManager>().GetWidget(widget);
	}

	public void SwitchPanel(string from, string to) {
		panels[from].SetActive(false);
		ShowPanel(to);
	}

	public void SetPresentPanel(string name) {
		present = name;
		ShowPanel(name);
	}

	private void ShowPanel(string name) {
		panels[name].SetActive(true);
		panels[name].GetComponent<PanelManager>().OnActive();
	}

	public Sprite GetSpriteByPath(string path) {
		return Resources.Load(path) as Sprite;
	}

	// count sprites stored under the path followed by 0, 1, 2...
	public List<Sprite> GetSpritesByPath(string path, int count) {
		List<Sprite> sprites = new List<Sprite>();
		for (int i = 0; i < count; ++i) {
			sprites.Add(GetSpriteByPath(path + i));
		}
		return sprites;
	}

	// seconds as "mm:ss"
	public string TimeFormat(float seconds) {
		int time = (int)seconds;
		return (time / 60).ToString("00") + ":" + (time % 60).ToString("00");
	}

	// gold has arrived: the panel that shows draws it again
	public void UpdateGoldNum() {
		foreach (GameObject panel in panels.Values) {
			if (!panel.activeSelf) {
				continue;
			}
			PanelManager controller = panel.GetComponent<PanelManager>();
			if (controller is GoldPanelController) {
				((GoldPanelController)controller).UpdateGoldNum();
			}
			else if (controller is MainPanelController) {
				((MainPanelController)controller).UpdateGold();
			}
			else if (controller.GetWidget("GoldNum_N") != null) {
				controller.OnActive();
			}
		}
	}
}
