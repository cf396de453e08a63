using UnityEngine;

/// <summary>
/// Music and sound effects, one instance kept across scenes. Clips are loaded by name from
/// Resources "Sounds/".
/// </summary>
public class Soundmanager : MonoBehaviour {

	public static Soundmanager instance;

	public AudioSource bgm;
	public AudioSource sfx;
	public AudioSource sfxLoop;

	void Awake () {
		// A later scene's copy gives way to the one already kept.
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void PlayBGM (bool play) {
		if (play) {
			bgm.Play ();
		} else {
			bgm.Stop ();
		}
	}

	public void playSFX (string clipName) {
		sfx.PlayOneShot (Resources.Load<AudioClip> ("Sounds/" + clipName));
	}

	public void playSfXLoop (string clipName) {
		sfxLoop.clip = Resources.Load<AudioClip> ("Sounds/" + clipName);
		sfxLoop.loop = true;
		sfxLoop.Play ();
	}

	public void stopSfXLoop () {
		sfxLoop.Stop ();
	}
}
