/*
 * An empty class with only a parameterless constructor; it holds no state.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingPanelLogic {
	public LoadingPanelLogic() {
	}
}
