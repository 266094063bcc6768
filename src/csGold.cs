/*
 * Spins the object steadily about the up axis, scaled by frame time.
 */
using UnityEngine;

public class csGold : MonoBehaviour {


	void LateUpdate () {
		
		transform.RotateAround(Vector3.up, 5 * Time.deltaTime);
	}
}
