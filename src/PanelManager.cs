using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every panel controller: it keeps the panel's widgets by name and binds their buttons.
/// </summary>
public class PanelManager: MonoBehaviour {
	// widgets of this panel, by name
	private Dictionary<string, GameObject> widgets = new Dictionary<string, GameObject>();

	// gather the descendants whose names end in "_N", inactive ones too
	public void ChildrenRegister() {
		foreach (Transform child in GetComponentsInChildren<Transform>(true)) {
			if (child.name.EndsWith("_N")) {
				widgets[child.name] = child.gameObject;
			}
		}
	}

	public void AddButtonListener(string name, Callback callback) {
		GetWidget(name).GetComponent<Button>().onClick.AddListener(() => callback());
	}

	public void AddButtonListener(string name, System.Action<string> handler, string param) {
		GetWidget(name).GetComponent<Button>().onClick.AddListener(() => handler(param));
	}

	// null when the panel has no widget of that name
	public GameObject GetWidget(string name) {
		GameObject widget;
		widgets.TryGetValue(name, out widget);
		return widget;
	}

	public Text GetText(string name) {
		return GetWidget(name).GetComponent<Text>();
	}

	public Slider GetSlider(string name) {
		return GetWidget(name).GetComponent<Slider>();
	}

	// called each time the panel is shown
	public virtual void OnActive() {
	}
}
