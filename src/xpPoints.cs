/*
 * Turns a run's distance into experience for a saved level: score is distance × 5, and setXp adds
 * that score as a percentage of the level's target to the stored points, raising the level once
 * they reach 100.
 */
using UnityEngine;

public class xpPoints : MonoBehaviour {

	private float score;
	private float xp;
	private int level;

	private int scorePerLevel = 2000;
	private int levelScore;
	private float gotXP;
	// Use this for initialization
	void Start () {
		level = PlayerPrefs.GetInt("xpLevel");
		xp = PlayerPrefs.GetFloat("xpPoints");
	}
	
	// Update is called once per frame
	void Update () {
		score = GetComponent<csTempleRun>().m_distanceRun * 5;
	}

	public void setXp(){
		if (level == 0) {
			PlayerPrefs.SetInt("xpLevel",1);
			level = 1;
		}

		if (level == 1) {
			levelScore = 4000;
			gotXP = (score*100) / levelScore;

			if((gotXP+xp) >= 100){
				PlayerPrefs.SetInt("xpLevel",(level+1));
				PlayerPrefs.SetFloat("xpPoints",100);
			}
			else
				PlayerPrefs.SetFloat("xpPoints",(gotXP+xp));
		}
		else{
			// For example, level 2 needs 6000, so a score of 3000 adds 50 points.
			levelScore = level*scorePerLevel+scorePerLevel;
			gotXP= (score*100) / levelScore;
		
			if((gotXP+xp) >= 100){
				PlayerPrefs.SetInt("xpLevel",(level+1));
				PlayerPrefs.SetFloat("xpPoints",100);
			}
			else
				PlayerPrefs.SetFloat("xpPoints",(gotXP+xp));
		}

		xp = PlayerPrefs.GetFloat("xpPoints");
	}
	
}
