using UnityEngine;

public class lightGlowing : MonoBehaviour {
	public float dumping;
	public float maxIntencity;
	public float minIntencity;
	
	private bool go = true, bc;
	private float minVal, maxVal;
	private float curVal;
	
	// Update is called once per frame
	void LateUpdate () {
		maxVal = maxIntencity;
		minVal = minIntencity;
		
		light.intensity = curVal;
		
		if (go) {
			curVal = Mathf.Lerp(curVal, maxVal, Time.deltaTime * dumping);
			// Lerp only approaches its target and never reaches it, so the 0.2 margin is what lets
			// the direction flip.
			if (curVal>=maxVal-0.2f) {
				go = false;
				bc = true;
			}
		}
		
		if (bc) {
			curVal = Mathf.Lerp(curVal, minVal, Time.deltaTime * dumping);
			if (curVal<=minVal+0.2f) {
				bc = false;
				go = true;
			}
		}
	}
}
