/*
 * Level-select button that loads the save records in Awake, then in Start unlocks itself when the
 * earlier record is marked complete and fills as many star images as its own record holds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class level_button : MonoBehaviour {

	public int count;
	public GameObject canvas;
	public  List<string>[] savedGame;
	public bool complete;
	public int star_count_;
	public Sprite filled_star;
	public GameObject inactive;

	public GameObject[] stars = new GameObject [3];
	// Use this for initialization
	void Awake () {
		savedGame=canvas.GetComponent<save_load>().load(savedGame);
	}
	/// <summary>
	/// For count 3, the unlock flag comes from record 2 and the stars from record 3; each read is
	/// guarded by the array length.
	/// </summary>
	void Start () {
		if(savedGame.Length >= count)
			bool.TryParse(savedGame[count - 1][0], out complete);
		if(savedGame.Length >= count + 1)
			int.TryParse(savedGame[count][1], out star_count_);
		if (complete) {
			GetComponent<Button> ().interactable = true;
			inactive.SetActive (false);
		}

		if (star_count_ >= 1) {


			stars [0].GetComponent<Image> ().sprite = filled_star;
			if (star_count_ >= 2) {
				stars [1].GetComponent<Image> ().sprite = filled_star;
				if (star_count_ >= 3) {
					stars [2].GetComponent<Image> ().sprite = filled_star;
				}
			}
		}
	}

}
