using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's game: gold, skins, upgrade levels and each level's record. It is saved to
/// PlayerPrefs after each change and read back when GlobalManager starts.
/// </summary>
public static class PlayerData {
	[System.Serializable]
	public class GameData {
		// a string: the panels write it straight into a Text
		public string gold = "1000";
		public int ctrlLev;
		public int lifeLev;
		public int armorLev;
		public List<int> skins = new List<int> { 0 };
		public int equipped;
		// each level's best time in seconds (0: no run yet) and stars
		public float[] best = new float[12];
		public int[] stars = new int[12];
	}

	public static GameData gameData = new GameData();

	private const string SaveKey = "GameData";
	// skin prices by id; skin 3 is also the 7th day's sign-in gift
	private static int[] skinPrices = { 0, 300, 600, 1000 };
	// gold of an ad's reward
	private const int AdGold = 100;
	// the coin pack of the present buy
	private static string buyType = "0";

	// read the saved game, or begin a new one
	public static void Load() {
		if (PlayerPrefs.HasKey(SaveKey)) {
			gameData = JsonUtility.FromJson<GameData>(PlayerPrefs.GetString(SaveKey));
		}
		else {
			gameData = new GameData();
		}
	}

	private static void Save() {
		PlayerPrefs.SetString(SaveKey, JsonUtility.ToJson(gameData));
	}

	public static void SpendGold(int num) {
		GainGold(-num);
	}

	public static void GainGold(int num) {
		gameData.gold = (int.Parse(gameData.gold) + num).ToString();
		Save();
	}

	public static bool HasSkin(int id) {
		return gameData.skins.Contains(id);
	}

	public static void AddSkin(int id) {
		gameData.skins.Add(id);
		Save();
	}

	public static void EquipSkin(int id) {
		gameData.equipped = id;
		Save();
	}

	public static string GetEquippedSkin() {
		return gameData.equipped.ToString();
	}

	public static int GetPriceById(int id) {
		return skinPrices[id];
	}

	public static int GetControlLevel() {
		return gameData.ctrlLev;
	}

	public static int GetHPLevel() {
		return gameData.lifeLev;
	}

	public static int GetArmorLevel() {
		return gameData.armorLev;
	}

	public static void ControlLevelUp() {
		gameData.ctrlLev++;
		Save();
	}

	public static void HPLevelUp() {
		gameData.lifeLev++;
		Save();
	}

	public static void ArmorLevelUp() {
		gameData.armorLev++;
		Save();
	}

	// level 0 is always open, any other once the level before it is passed
	public static bool IsLevelAvailable(int level) {
		return level == 0 || gameData.best[level - 1] > 0;
	}

	// a passed run: the best time and the most stars stay
	public static void SetLevelRecord(int level, float time, int stars) {
		if (gameData.best[level] == 0 || time < gameData.best[level]) {
			gameData.best[level] = time;
		}
		if (stars > gameData.stars[level]) {
			gameData.stars[level] = stars;
		}
		Save();
	}

	public static void SetBuyType(string type) {
		buyType = type;
	}

	// pay callbacks
	// a paid coin pack: its gold, then the success tip
	public static void AddGold() {
		GiftGold();
		JALRITIA_Manager.Instance.ShowSuccessBuyTip();
	}

	// the notice's gift: the pack its buy type names
	public static void GiftGold() {
		LorbetraPay.Instance.javaToU3d_GetGold(buyType);
	}

	public static void ADGold() {
		GainGold(AdGold);
		UIManager.Instance.UpdateGoldNum();
	}
}
