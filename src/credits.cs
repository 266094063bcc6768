/*
 * Credits screen: Escape or an invisible button in the lower left returns to scene 0 and plays the
 * button sound.
 */
using UnityEngine;

public class credits : MonoBehaviour {

    public GUIStyle emptyStyle, showStyle,backStyle;
    public AudioPlayer player;
    public float x, y, w, h;

    void Start () {

        // The audio player is looked up by object name, so an object named AudioPlayer must exist.
        player = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
    }
    
    void Update () {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.LoadLevel(0);
            player.playSound("button");
        }
    }

    void OnGUI()
    {
        float sw = Screen.width;
        float sh = Screen.height;
        if (GUI.Button(new Rect(sw / 25, sh / 1.2f, sw / 2.5f, sh / 7.5f), string.Empty, emptyStyle))
        {
            Application.LoadLevel(0);
            player.playSound("button");
        }
    }
}
