using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the sounds by name ("Btn", "Bgm", "Pass") from Resources/Sounds, one AudioSource each;
/// silent while sound is off.
/// </summary>
public class SoundManager: MonoBehaviour {
	public bool isSound = true;
	private Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

	// the music plays from the start
	void Start() {
		PlaySound("Bgm", true);
	}

	public void SoundOn() {
		isSound = true;
		PlaySound("Bgm", true);
	}

	public void SoundOff() {
		isSound = false;
		foreach (AudioSource source in sources.Values) {
			source.Pause();
		}
	}

	public void PlaySound(string name, bool loop) {
		if (!isSound) {
			return;
		}
		if (!sources.ContainsKey(name)) {
			sources[name] = gameObject.AddComponent<AudioSource>();
			sources[name].clip = Resources.Load("Sounds/" + name) as AudioClip;
		}
		sources[name].loop = loop;
		sources[name].Play();
	}

	public void SoundPause(string name) {
		if (sources.ContainsKey(name)) {
			sources[name].Pause();
		}
	}
}
