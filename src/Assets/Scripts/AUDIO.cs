/*
 * Plays one-shot sounds and looping music through the AudioSource on its own object, checking the
 * GAME_STATE options on every call. The source is fetched in Start, so the play methods rely on
 * Start having run first. The sound array is indexed by SOUNDS values.
 */
using UnityEngine;

public class AUDIO : MonoBehaviour {

	// one clip for each sound, in this order
	public enum SOUNDS { UI_BUTTON_CLICK, UI_BUTTON_HIGH, STONE_CLICK, ENDING_BACKUP_SWITCH_WAR, ENDING_BACKUP_SWITCH_PEACE };

	public const int S_CLICK = (int)SOUNDS.UI_BUTTON_CLICK;
	public const int TIE = (int)SOUNDS.ENDING_BACKUP_SWITCH_WAR;
	public const int PLAYER_WINS = (int)SOUNDS.ENDING_BACKUP_SWITCH_PEACE;

	public AudioClip[] sound;
	public AudioClip music;

	AudioSource source;

	void Start () {
		source = GetComponent<AudioSource> ();
		play_music ();
	}

	public void play_sound (int index) {
		if (GAME_STATE.options_sounds)
			source.PlayOneShot (sound[index], 1.0f);
	}

	/// <summary>
	/// Stops the source when the music option is off. Otherwise it starts the music only when
	/// nothing is playing, so repeated calls never restart it.
	/// </summary>
	public void play_music () {
		if (!GAME_STATE.options_music) {
			source.Stop ();
		} else if (!source.isPlaying) {
			source.clip = music;
			source.loop = true;
			source.Play ();
		}
	}

	public void play_stone_click (double volume) {
		if (GAME_STATE.options_sounds)
			source.PlayOneShot (sound[(int)SOUNDS.STONE_CLICK], Mathf.Clamp01 ((float)volume));
	}
}
