/*
 * Holds the level at the start until the player picks saved buffs. Start sets the actor's
 * force_main to 0, blocks line drawing and calls reload_, which loads buff counts and enables a
 * toggle for each buff with a count above zero. go_ hides the panel, sets force_main to 80, starts
 * the end-of-level timer and re-enables drawing. It then applies each checked buff, decrements its
 * count and saves. Start must run before go_, because go_ uses the references that Start caches.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class buff_start : MonoBehaviour {
	GameObject actor_go;
	end_lvl end_scr;
	lines lines_scr;
	lines_android lines_android_scr;
	/// <summary>
	/// Null until reload_ fills it from buff_save_load.load. The keys buff_1 to buff_3 must be
	/// present, or the indexers throw KeyNotFoundException.
	/// </summary>
	Dictionary <string, int> buff_dict;
	/// <summary>
	/// Indexes 0, 1 and 2 are the toggles for buff_1, buff_2 and buff_3.
	/// </summary>
	public List<GameObject> buffs;
	// Use this for initialization
	void Start () {
		actor_go = GameObject.Find ("actor");
		actor_go.GetComponent <actor> ().force_main = 0;
		end_scr = GameObject.Find ("end_of_lvl").GetComponent <end_lvl> ();
		// Whichever of lines or lines_android exists has drawing blocked, and go_ repeats this
		// check to unblock the same one.
		if (GameObject.Find ("lines") != null)
		{
			lines_scr = GameObject.Find ("lines").GetComponent <lines> ();
			lines_scr.allow_draw = false;
		}
		else
		{
			lines_android_scr = GameObject.Find ("lines_android").GetComponent <lines_android> ();
			lines_android_scr.allow_draw = false;
		}
		reload_ ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void reload_()
	{
		buff_dict = this.GetComponent <buff_save_load> ().load (buff_dict);
		// A toggle is only ever made interactable here, never disabled, and a count of 0 leaves
		// its toggle and text as the scene set them.
		if (buff_dict ["buff_1"] >= 1)
		{
			buffs [0].GetComponent <Toggle> ().interactable = true;
			buffs [0].transform.Find ("count").transform.Find ("Text").GetComponent <Text> ().text = (buff_dict ["buff_1"]).ToString ();
		}
		if (buff_dict ["buff_2"] >= 1)
		{
			buffs [1].GetComponent <Toggle> ().interactable = true;
			buffs [1].transform.Find ("count").transform.Find ("Text").GetComponent <Text> ().text = (buff_dict ["buff_2"]).ToString ();
		}
		if (buff_dict ["buff_3"] >= 1)
		{
			buffs [2].GetComponent <Toggle> ().interactable = true;
			buffs [2].transform.Find ("count").transform.Find ("Text").GetComponent <Text> ().text = (buff_dict ["buff_3"]).ToString ();
		}
	}

	public void go_()
	{
		this.gameObject.SetActive (false);
		actor_go.GetComponent <actor> ().force_main = 80f;
		end_scr.timer_active = true;
		if (GameObject.Find ("lines") != null)
		{
			lines_scr.allow_draw = true;
		}
		else
		{
			lines_android_scr.allow_draw = true;
		}
		if (buffs [0].GetComponent <Toggle> ().isOn == true)
		{
			try {
				GameObject[] thorn_gos = GameObject.FindGameObjectsWithTag ("thorn");
				foreach (GameObject go in thorn_gos) {
					go.SetActive (false);
				}
			} catch (NullReferenceException) {
			}
			buff_dict ["buff_1"] -= 1;
		}
		if (buffs [1].GetComponent <Toggle> ().isOn == true)
		{
			// The slower time scale outlasts this script, because nothing here sets it back to 1.
			Time.timeScale = 0.6f;
			buff_dict ["buff_2"] -= 1;
		}
		if (buffs [2].GetComponent <Toggle> ().isOn == true)
		{
			// Removing the acceleration and relative-velocity caps, then clearing both thorn and
			// death_zone objects, makes the actor unstoppable.
			actor_go.GetComponent <actor> ().max_axel = Mathf.Infinity;
			actor_go.GetComponent <actor> ().max_rel_vel = Mathf.Infinity;
			try {
				GameObject[] thorn_gos = GameObject.FindGameObjectsWithTag ("thorn");
				foreach (GameObject go in thorn_gos) {
					go.SetActive (false);
				}
			} catch (NullReferenceException) {
			}
			try {
				GameObject[] death_zone_gos = GameObject.FindGameObjectsWithTag ("death_zone");
				foreach (GameObject go in death_zone_gos) {
					go.SetActive (false);
				}
			} catch (NullReferenceException) {
			}
			buff_dict ["buff_3"] -= 1;
		}
		// Saves once, after all decrements, so every buff used in this run is written together.
		this.GetComponent <buff_save_load> ().save (buff_dict);
	}
}
