using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// Progress bar for the scene load started by LevelPanelLogic.Play.
/// </summary>
public class LoadingPanelController: PanelManager {

	private Slider slider;

	// Use this for initialization
	void Start() {
		// gather all the game objects
		ChildrenRegister();
		// Set Slider
		slider = GetSlider("Progress_N");
	}

	// Update is called once per frame
	void Update() {
		// Async progress stalls at 0.9 until the scene activates, so from 0.8 the bar jumps to
		// full. A level of -1 also shows full without reading async.
		if (GlobalManager.Instance.level > -1 && GlobalManager.Instance.async.progress < 0.8f) {
			slider.value = GlobalManager.Instance.async.progress;
		}
		else {
			slider.value = 1f;
		}
	}
}
