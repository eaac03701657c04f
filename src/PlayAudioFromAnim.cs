/*
 * Public hook that starts this object's attached AudioSource playing.
 */
using UnityEngine;

public class PlayAudioFromAnim : MonoBehaviour {
	public void PlayAudio() {
		audio.Play();
	}
}
