using UnityEngine;

/// <summary>
/// Plays the game's short sounds. Each scene holds it on an object named "AudioPlayer", beside the
/// AudioSource it plays through.
/// </summary>
public class AudioPlayer : MonoBehaviour {
	public AudioClip[] clips;

	public void playSound (string name) {
		foreach (AudioClip clip in clips)
			if (clip.name == name)
				audio.PlayOneShot(clip);
	}
}
