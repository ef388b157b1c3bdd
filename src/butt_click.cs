/*
 * Plays the butt_click AudioSource under bg_music each time this object's Button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class butt_click : MonoBehaviour {

    // Use this for initialization
    void Start () {
        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
	}

    void TaskOnClick(){
    	GameObject.Find ("bg_music").transform.Find ("butt_click").GetComponent <AudioSource> ().Play ();
    }
}
