/*
 * Pulses the attached light's intensity, easing it up toward the maximum and back down toward the
 * minimum in turn.
 */
using UnityEngine;

public class lightGlowing : MonoBehaviour {
	public float dumping;
	public float maxIntencity;
	public float minIntencity;
	
	private bool rising = true, falling;
	private float curVal;
	
	// Update is called once per frame
	void LateUpdate () {
		light.intensity = curVal;
		
		if (rising) {
			curVal = Mathf.Lerp(curVal, maxIntencity, Time.deltaTime * dumping);
			// Lerp only approaches its target, so the 0.2 margin is what lets the direction flip.
			if (curVal>=maxIntencity-0.2f) {
				rising = false;
				falling = true;
			}
		}
		
		if (falling) {
			curVal = Mathf.Lerp(curVal, minIntencity, Time.deltaTime * dumping);
			if (curVal<=minIntencity+0.2f) {
				falling = false;
				rising = true;
			}
		}
	}
}
