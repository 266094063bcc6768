using UnityEngine;

public class timeSinceStart : MonoBehaviour {
	public static float SinceTime;
	
	// Update is called once per frame
	void LateUpdate () {
		// A static copy of Time.time for other scripts, refreshed after every Update.
		SinceTime = Time.time;
	}
}
