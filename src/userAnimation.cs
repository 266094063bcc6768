/*
 * Walks a character back and forth between two waypoints along the x axis only, pausing at each
 * end for timeToStay seconds. The animate flag picks the direction: true heads to waypoints[1],
 * false to waypoints[0], and finishing the wait at an end flips it. The animatChange flags make
 * each walk crossfade, idle crossfade and turn happen once per leg.
 */
using UnityEngine;

public class userAnimation : MonoBehaviour {
	public bool animate;

	public float ii;
	public Transform[] waypoints;
	public Transform player;
	public float speed = 10;
	public AnimationClip oldAnimation;
	public bool animatChange;
	public bool animatChange2;

	public float currentTime = 3;
	public float timeToStay = 3;
	public float distance;
	// Use this for initialization
	void Start () {
		// ii tracks the walked x; it starts at the first waypoint, not at the player's own x.
		ii = waypoints[0].position.x;
	}
	
	// Update is called once per frame
	void Update () {
		if (animate){
			if(!animatChange2){
				animatChange2 =true;
				player.animation.CrossFade("WLObjMonkey_Walking");
				player.LookAt(waypoints[1]);
			}

			distance = Vector3.Distance(waypoints[1].position,player.position);
			ii = Mathf.MoveTowards(ii,waypoints[1].position.x, Time.deltaTime*speed);
			player.position = new Vector3(ii,player.position.y,player.position.z);
			
			// The check uses full 3D distance, so the waypoint's y and z must lie close to the
			// player's for the pause to begin.
			if(Vector3.Distance(player.position,waypoints[1].position)<0.3f){
				if(currentTime >= 0)
					currentTime -= Time.deltaTime;
				
				if(currentTime <= 0){
					animate = false;
					currentTime = timeToStay;
				}
				if(!animatChange){
					animatChange=true;
					player.animation.CrossFade("WLObjMonkey_Idle");
				}
			}
		}
		else if (!animate) {
			if(animatChange2){
				animatChange2 =false;
				player.animation.CrossFade("WLObjMonkey_Walking");
				player.LookAt(waypoints[0]);
			}

			distance = Vector3.Distance(waypoints[0].position,player.position);
			ii = Mathf.MoveTowards(ii,waypoints[0].position.x, Time.deltaTime*speed);
			player.position = new Vector3(ii,player.position.y,player.position.z);
			
			if(Vector3.Distance(player.position,waypoints[0].position)<0.3f){
				if(currentTime >= 0)
					currentTime -= Time.deltaTime;
				
				if(currentTime <= 0){
					animate = true;
					currentTime = timeToStay;
				}
				if(animatChange){
					animatChange = false;
					player.animation.CrossFade("WLObjMonkey_Idle");
				}
			}
		}


	}
}
