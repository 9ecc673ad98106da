/*
 * Each public call routes one of three assigned sources through PlaySource, which plays or stops
 * it and only logs an error when the source is unassigned. Instance is set in Awake, so it stays
 * null until the scene is woken.
 */
using UnityEngine;

/// <summary>
/// Plays and stops the menu music, the gameplay sound and the click.
/// </summary>
public class SoundCtrl : MonoBehaviour {

	public static SoundCtrl Instance;

	public AudioSource MenuMusic;

	public AudioSource GameSound;

	public AudioSource ClickSound;

	public void MenuPlay() {
		PlaySource(MenuMusic, true);
	}

	public void MenuStop() {
		PlaySource(MenuMusic, false);
	}

	public void GamePlay() {
		PlaySource(GameSound, true);
	}

	public void GameStop() {
		PlaySource(GameSound, false);
	}

	public void ClickPlay() {
		PlaySource(ClickSound, true);
	}

	void PlaySource(AudioSource source, bool isPlay) {
		if(!source) {
			Debug.LogError("SoundCtrl: AudioSource == null (not seted in editor)");
			return;
		}
		if(isPlay) {
			source.Play();
		} else {
			source.Stop();
		}
	}

	void Awake() {
		Instance = this;
	}
}
