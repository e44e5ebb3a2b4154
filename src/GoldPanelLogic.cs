/*
 * Holds the gold shop's state: which gold pack is chosen, the gold label and the selection marker.
 * The controller passes in the parents of the pack buttons through SetPos. Clicks go through
 * ChooseGold, which changes index, and SetState moves the marker under parents[index]. BuyGold
 * sets the LorbetraPay callbacks and then sends the current index as a message.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GoldPanelLogic {
	/// <summary>
	/// Position in parents, so it is the same number as in the pack button's name; it starts at 1
	/// and the controller's OnActive sets it back to 1.
	/// </summary>
	public int index = 1;
	private Text goldNum;
	private Button buyBtn;
	private GameObject selected;
	private List<Transform> parents = new List<Transform>();


	// Initialize utils with the panel info
	public GoldPanelLogic() {
		goldNum = UIManager.Instance.GetWidget("Gold_P", "GoldNum_N").GetComponent<Text>();
		buyBtn = UIManager.Instance.GetWidget("Gold_P", "Buy_N").GetComponent<Button>();
		selected = UIManager.Instance.GetWidget("Gold_P", "Selected_N");
	}

	public void BackToMainMenu() {
		GlobalManager.Instance.SoundManager.PlaySound("Btn", false);
		UIManager.Instance.SwitchPanel("Gold_P", "Main_P");
	}
	
	// Set indicator panel position
	public void SetState() {
		// SetPos must already have supplied at least index + 1 parents, or this indexing throws.
		selected.transform.parent = parents[index];
		selected.transform.localPosition = Vector3.zero;
		// Made the first sibling so that the marker draws behind the pack's other children.
		selected.transform.SetAsFirstSibling();
	}

	// Set Gold Num
	public void GoldNumUpdate() {
		goldNum.text = PlayerData.gameData.gold;
	}

	// Choose gold bag
	public void ChooseGold(string param) {
		GlobalManager.Instance.SoundManager.PlaySound("Btn", false);
		string[] split = param.Split('_');
		// For "GoldBtn_2_N" the split gives "GoldBtn", "2" and "N", so index becomes 2; a middle
		// part that is not a number makes int.Parse throw.
		index = int.Parse(split[1]);
		SetState();
	}

	// Buy gold
	public void BuyGold() {
		GlobalManager.Instance.SoundManager.PlaySound("Btn", false);
		PlayerData.SetBuyType(index.ToString());
		// Both callbacks are assigned before the message is sent, so they are in place for the
		// response to this request.
		LorbetraPay.PaySuccessCallback = PlayerData.AddGold;
		LorbetraPay.NoPaySdkCallback = JALRITIA_Manager.Instance.ShowFailBuyTip;
		Debug.Log(index.ToString());
		LorbetraPay.Instance.u3dToJava_msg(index.ToString());
		// Reads the gold value as it stands right after the message is sent.
		GoldNumUpdate();
	}

	// pass objs related to panel positions
	public void SetPos(List<Transform> list) {
		// Keeps a reference to the caller's list, not a copy.
		parents = list;
	}

}
