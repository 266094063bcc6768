using UnityEngine;

public class water : MonoBehaviour {

	public Vector2 speedDirection;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Adds a fixed step each frame, so the scroll speed follows the frame rate.
		renderer.material.mainTextureOffset += speedDirection;
	}
}
