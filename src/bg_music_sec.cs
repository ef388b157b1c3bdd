/*
 * Survives scene loads and reacts only when the active scene switches between the menu/logo group
 * and any other scene. Instead of swapping clips it fades main_clip's volume, and both sources'
 * pitch follows: pitch = 0.7 + i * 0.03 with i in tenths of volume, so full volume plays at 1.0
 * and silence at 0.7.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class bg_music_sec : MonoBehaviour
{
	public AudioSource fono_clip;
	public AudioSource main_clip;
	public AudioClip main_clip_test;

	int player_id = -1;


	void Start()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		if (SceneManager.GetActiveScene().name == "main_menu" || SceneManager.GetActiveScene().name == "logo")
		{
			if (player_id != 0) {
				player_id = 0;
				StopAllCoroutines ();
				StartCoroutine(change_music_0());
			}
		}
		else
		{
			if (SceneManager.GetActiveScene ().name != "main_menu" && SceneManager.GetActiveScene ().name != "logo" && player_id != 1) {
				player_id = 1;
				StopAllCoroutines ();
				StartCoroutine (change_music_1());
			}
		}
	}

	IEnumerator change_music_0()
	{
		float time_bg = 0.025f;
		// From volume 1, i falls by 0.5 per step, so 20 steps of 0.025 s reach silence in half a
		// second.
		float i = main_clip.volume * 10;
		while (i> 0) 
		{
			i -= 0.5f;
			main_clip.volume = i/10;

			//async audio
			fono_clip.mute = true;
			main_clip.mute = true;
			fono_clip.pitch = 0.7f + i * 0.03f;
			main_clip.pitch = 0.7f + i * 0.03f;
			fono_clip.mute = false;
			main_clip.mute = false;
			yield return new WaitForSeconds(time_bg);
		}
	}

	IEnumerator change_music_1()
	{
		float time_bg = 0.05f;
		float i = main_clip.volume * 10;
		// Rising uses 0.05 s steps, so a full climb from silence takes one second.
		while (i < 10) {
			i += 0.5f;
			main_clip.volume = i/10;

			//async audio
			fono_clip.mute = true;
			main_clip.mute = true;
			fono_clip.pitch = 0.7f + i * 0.03f;
			main_clip.pitch = 0.7f + i * 0.03f;
			fono_clip.mute = false;
			main_clip.mute = false;
			yield return new WaitForSeconds(time_bg);
		}
	}

}
