/*
 * Builds the records screen from saved level progress. Start pulls the row array from the
 * save_load component on the canvas, shows the death count kept in PlayerPrefs, sizes the content
 * rect to 40 units per row, and spawns one records_line per row from index 1 onward.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class records : MonoBehaviour {

	public RectTransform parent_;
	public GameObject canvas;
	public Text count;

	List <string>[] savedGame;
	
	// Use this for initialization
	void Start () {
	savedGame = canvas.GetComponent<save_load>().load(savedGame);
	
	count.text = PlayerPrefs.GetInt("death_count", 0).ToString();
	
	// The height counts every row, including row 0, which gets no line.
	parent_.sizeDelta = new Vector2(parent_.sizeDelta.x, savedGame.Length * 40);

	for (int i = 1; i < savedGame.Length; i++)
	{
		GameObject new_line = Instantiate (Resources.Load ("records_line"), parent_) as GameObject;
		// Rows stack downward 40 units apart: i = 1 sits at y = 0, and i = 2 at y = -40.
		new_line.transform.localPosition = new Vector3 (0, -(i * 40) + 40);
		new_line.name = i.ToString();

		// If parsing fails, TryParse leaves cnt at 0. The same holds for time and score below.
		int cnt; int.TryParse (savedGame [i][1], out cnt);
		new_line.GetComponent<record_line>().star_count = cnt;

		float tim; float.TryParse (savedGame [i][2], out tim);
		new_line.GetComponent<record_line>().time = tim;

		float sco; float.TryParse (savedGame [i][3], out sco);
		new_line.GetComponent<record_line>().score = sco;

	}

}
}
