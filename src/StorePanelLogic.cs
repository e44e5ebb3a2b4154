/*
 * Runs the skin shop. ChooseItem takes the chosen skin index from the button name, scales that
 * button up and shrinks the previous one. SetBtnState then turns the single Buy_N button into
 * either a buy or an equip action by swapping its listener and sprite. states holds the State_
 * objects the controller passes in, indexed by skin id. SetOwnState rebuilds the tag under each
 * one from a prefab: equipped, owned or price.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StorePanelLogic {
	/// <summary>
	/// -1 means no skin is chosen yet; in that case SetBtnState disables the buy button.
	/// </summary>
	private int index = -1;
	private Button buyBtn;
	private Text goldNum;
	private Image btnImg;
	private Sprite buyImg;
	private Sprite equipImg;
	private List<GameObject> states = new List<GameObject>();

	// Initialize utils with the panel info
	public StorePanelLogic() {
		buyBtn = UIManager.Instance.GetWidget("Store_P", "Buy_N").GetComponent<Button>();
		goldNum = UIManager.Instance.GetWidget("Store_P", "GoldNum_N").GetComponent<Text>();
		btnImg = UIManager.Instance.GetWidget("Store_P", "Buy_Img_N").GetComponent<Image>();
		buyImg = UIManager.Instance.GetSpriteByPath("Sprites/shop/shop/shop_btn_buy");
		equipImg = UIManager.Instance.GetSpriteByPath("Sprites/UAV/UAV/UAV_btn_use");
	}

	// Choose an item
	public void ChooseItem(string param) {
		GlobalManager.Instance.SoundManager.PlaySound("Btn", false);
		if (index != -1) {
			// The previous button is found by rebuilding its name, so item names must follow the
			// pattern "Drone_<n>_N".
			string old  = "Drone_" + index.ToString() + "_N";
			UIManager.Instance.GetWidget("Store_P", old).GetComponent<WidgetsBehaviour>().ScaleToOne(0.2f);
		}
		string[] split = param.Split('_');
		// For "Drone_3_N" the index is 3.
		index = int.Parse(split[1]);
		UIManager.Instance.GetWidget("Store_P", param).GetComponent<WidgetsBehaviour>().ScaleIncrease(1.3f, 0.2f);
		SetBtnState();
	}

	public void BackToMainMenu() {
		GlobalManager.Instance.SoundManager.PlaySound("Btn", false);
		UIManager.Instance.SwitchPanel("Store_P", "Main_P");
	}

    public void SwitchToGoldPanel()
    {
        GlobalManager.Instance.SoundManager.PlaySound("Btn", false);
        UIManager.Instance.SwitchPanel("Store_P", "Gold_P");
    }

    // Set button state
    public void SetBtnState() {
		if (index == -1) {
			buyBtn.interactable = false;
		}
		else {
			buyBtn.interactable = true;
			if (PlayerData.HasSkin(index)) {
				// set to equip
				buyBtn.onClick.RemoveAllListeners();
				buyBtn.onClick.AddListener(EquipSkin);
				btnImg.sprite = equipImg;
				// The equipped skin id comes back as a string and is parsed; equip stays disabled
				// for the skin already worn.
				if (index == int.Parse(PlayerData.GetEquippedSkin())) {
					buyBtn.interactable = false;
				}
			}
			else {
				// set to buy
				btnImg.sprite = buyImg;
				buyBtn.onClick.RemoveAllListeners();
				buyBtn.onClick.AddListener(Buy);
			}
		}
	}

	public void Buy() {
		GlobalManager.Instance.SoundManager.PlaySound("Btn", false);
		Debug.Log("buy!");
		// Buy the item if it has enough gold
		if (int.Parse(PlayerData.gameData.gold) >= PlayerData.GetPriceById(index)) {
			PlayerData.SpendGold(PlayerData.GetPriceById(index));
			PlayerData.AddSkin(index);
		}
		else {
			JALRITIA_Manager.Instance.ShowPop("   ", () => {
			});
		}
		// After a successful purchase the skin counts as owned, so this call switches the button
		// to equip.
		SetBtnState();
		SetGoldState();
		SetOwnState();
	}

	public void EquipSkin() {
		GlobalManager.Instance.SoundManager.PlaySound("Btn", false);
		PlayerData.EquipSkin(index);
		SetBtnState();
		SetOwnState();
	}

	public void SetGoldState() {
		goldNum.text = PlayerData.gameData.gold;
	}

	public void SetStatesObj(List<GameObject> list) {
		states = list;
		SetOwnState();
	}

	public void SetOwnState() {
		// Treats states[i] as skin id i, so the State_ objects have to come out of
		// GetComponentsInChildren in that order.
		for (int i = 0; i < states.Count; ++i) {
			if (PlayerData.HasSkin(i)) {
				// Destroy the previous state
				DestroyPreviousState(i);

				// Instantiate the state
				if (i == int.Parse(PlayerData.GetEquippedSkin())) {
					Object prefab = Resources.Load("Prefabs/Menu/Equiped");
					GameObject tag = GameObject.Instantiate(prefab, states[i].transform) as GameObject;
					tag.SetActive(true);
				}
				else {
					Object prefab = Resources.Load("Prefabs/Menu/Own");
					GameObject tag = GameObject.Instantiate(prefab, states[i].transform) as GameObject;
					tag.SetActive(true);
				}
			}
			else {
				// Destroy the previous state
				DestroyPreviousState(i);

				// Instantiate the state
				Object prefab = Resources.Load("Prefabs/Menu/Price");
				GameObject tag = GameObject.Instantiate(prefab, states[i].transform) as GameObject;
				Text txt = tag.GetComponentInChildren<Text>();
				txt.text = PlayerData.GetPriceById(i).ToString();
				tag.SetActive(true);
			}

		}
	}

	/// <summary>
	/// Removes only the first child; SetOwnState keeps at most one tag per state by calling this
	/// before each Instantiate.
	/// </summary>
	private void DestroyPreviousState(int i) {
		if (states[i].transform.childCount == 0) {
			return;
		}
		GameObject child = states[i].transform.GetChild(0).gameObject;
		// Deactivated first because Object.Destroy only takes effect at the end of the frame, and
		// until then the old tag would show beside the new one.
		child.SetActive(false);
		Object.Destroy(child);
	}
}
