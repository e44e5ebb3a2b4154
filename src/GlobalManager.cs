using UnityEngine;

/// <summary>
/// Kept across scenes: the sound, the upgrade tables, whether the menu shows and the level being
/// played with its load.
/// </summary>
public class GlobalManager: MonoBehaviour {
	public static GlobalManager Instance;

	public SoundManager SoundManager;
	public DataHolder DataHolder;
	public bool isMenu = true;
	// -1 until a level is played
	public int level = -1;
	public AsyncOperation async;

	void Awake() {
		Instance = this;
		DontDestroyOnLoad(gameObject);
		SoundManager = GetComponent<SoundManager>();
		DataHolder = new DataHolder();
		PlayerData.Load();
	}

	// 0 to 3
	public int GetStarByLevel(int i) {
		return PlayerData.gameData.stars[i];
	}

	// 0: no run yet
	public float GetBestByLevel(int i) {
		return PlayerData.gameData.best[i];
	}

	public bool GetLevelAvailable(int i) {
		return PlayerData.IsLevelAvailable(i);
	}
}
