// Plays the game's sounds: the clip of GameManager's sound state, the animals' calls and the
// looping music. Clips come from Resources "Sounds/<name>".
using UnityEngine;

public class SoundManager : SingeltonBase<SoundManager> {
	// The calls by PlayPreySound id.
	static readonly string[] preySounds = { "Lion", "Bear", "Zebra", "Buffalo", "Wolf", "Fox", "Deer", "Anaconda", "WildCat", "Rat", "Hare", "Rhino", "Elephant" };
	private AudioSource effects, music;

	public override void Awake () {
		base.Awake ();
		effects = gameObject.AddComponent<AudioSource> ();
		music = gameObject.AddComponent<AudioSource> ();
		// Set here, so that a mute asked for before Start holds.
		music.mute = !UserPrefs.isMusic;
	}

	void Start () {
		music.clip = Clip ("Music");
		music.loop = true;
		music.Play ();
	}

	AudioClip Clip (string name) {
		return (AudioClip)Resources.Load ("Sounds/" + name, typeof(AudioClip));
	}

	public void PlaySound () {
		GameManager.SoundState state = SingeltonBase<GameManager>.Instance.GetSoundState ();
		if (state == GameManager.SoundState.MUTESOUND || state == GameManager.SoundState.UNMUTESOUND) {
			effects.mute = state == GameManager.SoundState.MUTESOUND;
		} else if (state == GameManager.SoundState.MUTEMUSIC || state == GameManager.SoundState.UNMUTEMUSIC) {
			music.mute = state == GameManager.SoundState.MUTEMUSIC;
			if (!music.mute) {
				music.Play ();
			}
		} else if (UserPrefs.isSound && state != GameManager.SoundState.NONE) {
			effects.PlayOneShot (Clip (state.ToString ()));
		}
	}

	public void PlayPreySound (int id) {
		if (UserPrefs.isSound) {
			effects.PlayOneShot (Clip (preySounds[id]));
		}
	}
}
