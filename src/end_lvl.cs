/*
 * Ends a level when the player's collider enters this trigger. It stops the level timer and the
 * actor, computes a score, and merges stars, time and score into the per-level save record,
 * keeping the better of the old and new values. A coroutine then reveals stars, time, score and
 * record badges one by one, counts the earned coins into the money dictionary loaded through
 * buff_save_load, and saves it. Update runs the level timer and the fade overlay. The buttons at
 * the end start a fade and load the next scene, the same scene or the menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class end_lvl : MonoBehaviour {

	
	
	public GameObject end_menu; // Канвас меню конца уровня
	/// <summary>
	/// One save record per level, indexed by build index; the fields written are a completed flag,
	/// star count, time in seconds and floored score, all as strings.
	/// </summary>
	public List<string>[] savedGame;
	/// <summary>
	/// Longer copy of the records, used when this level has no record yet.
	/// </summary>
	public List<string>[] savedGame_new;
	public GameObject[] stars = new GameObject [3];



	private GameObject actor;
	/// <summary>
	/// Stars collected during the level; read at the finish for the score and to fill the results
	/// stars.
	/// </summary>
	public int star_count = 0;
	public GameObject time_text;
	public Text record_time_text;
	public Text record_score_text;
	public Sprite filled_star;
	public GameObject new_record;
	public GameObject new_record_score;

	public Text real_time;
	public Image fader;
	public GameObject old_time_;
	public GameObject old_score_;
	public Text score_result;

	/// <summary>
	/// timer_a is the pause between results steps and timer_b the pause between count-up ticks;
	/// finish_anim sets both to zero.
	/// </summary>
	private float timer_a = 0.7f;
	private float timer_b = 0.05f;

	public bool timer_active;
	public float _time = 0; // Переменная таймера
	/// <summary>
	/// Reference time in the score formula: a run taking exactly half of it gives a time factor of
	/// 1.
	/// </summary>
	public float _time_rec; // Переменная таймера


	public Text money_text;

	public AudioSource coin_sound;
	public AudioSource time_sound;
	public AudioSource star_sound;
	
	public GameObject panel;
	public GameObject coins_result;
	/// <summary>
	/// Base points added before the star points in the score.
	/// </summary>
	public int points_k;

	private int scn_id;

	private float temp_a;

	/// <summary>
	/// Set by the buttons so Update keeps pulling the overlay toward black while the new scene
	/// loads.
	/// </summary>
	private bool load_start;

	/// <summary>
	/// Guards the finish so a second trigger entry does not score or save again.
	/// </summary>
	private bool saved;

	private float score;

	private buff_save_load buff_save;

	Dictionary<string, int> buff_dict;

	private int money_count;

	private float score_old;

	private bool new_level;

	private float _time_old;

	// Use this for initialization
	void Start () {
		
		actor = GameObject.Find ("actor"); //присваиваем переменной actor объект actor
		scn_id = SceneManager.GetActiveScene ().buildIndex;
		buff_save = GameObject.Find ("buff_start").GetComponent<buff_save_load>();

	}
	
	// Update is called once per frame
	void Update () {

		if (timer_active) {
			_time += Time.deltaTime;
		}


		// The overlay fades from black toward clear until its alpha drops to 0.1, then it is
		// disabled; the load_start block below shares the temp_a velocity.
		if (fader.color.a > 0.1) {
			fader.color = new Color (0f, 0f, 0f, Mathf.SmoothDamp (fader.color.a, 0f, ref temp_a, 0.3f));
		} else
			fader.enabled = false;
		if (load_start) {
			fader.color = new Color(0f, 0f, 0f, Mathf.SmoothDamp(fader.color.a, 1f, ref temp_a, 0.3f));	
		}

		
	}

	void OnTriggerEnter2D(Collider2D end){
		if ((end.transform.CompareTag ("Player")) && (!saved)) { 
			timer_active = false;
			buff_dict = new Dictionary<string, int>();
			buff_dict = buff_save.load (buff_dict);
			// Example: points_k 200, 2 stars, level 3 (3/50 is integer 0, so the multiplier is 1),
			// _time_rec 60, _time 40 gives (200 + 200) * 60 / 80 = 300.
			score = (points_k + (star_count * 100) * (1 + scn_id / 50)) * (_time_rec / (_time * 2));
			saved = true;
			stop_motion ();

			savedGame = actor.GetComponent<save_load> ().load (savedGame);

			List<string> buf_save = new List<string> ();
			buf_save.Add ("true");
			buf_save.Add (star_count.ToString());
			buf_save.Add (_time.ToString());
			buf_save.Add (Mathf.FloorToInt(score).ToString());

			// A record count equal to the build index means this level has no record yet, so the
			// array grows by one and the new record goes at the end.
			if (savedGame.Length == scn_id) {

				savedGame_new = new List<string>[scn_id + 1];
				
				for (int i = 0; i < savedGame.Length; i++) {
					savedGame_new [i] = savedGame [i];
				} 
					
				savedGame_new [scn_id] = buf_save;

				actor.GetComponent<save_load> ().save (savedGame_new);
			} else if (savedGame.Length > scn_id) {
				int _star_count_old;
				int.TryParse (savedGame [scn_id] [1], out _star_count_old);
				float.TryParse (savedGame [scn_id] [2], out _time_old); 
				float.TryParse (savedGame [scn_id] [3], out score_old); 
				if (star_count < _star_count_old) {
					buf_save [1] = savedGame [scn_id] [1];
				} 
				// An old time of 1 second or less never blocks the new time.
				if (_time > _time_old && _time_old > 1) {
					buf_save [2] = savedGame [scn_id] [2];
				} 
				if (score_old > score) {
					buf_save [3] = savedGame [scn_id] [3];
				}
				savedGame [scn_id] = buf_save;
				actor.GetComponent<save_load> ().save (savedGame);
				} 
			// One coin per 100 score points, rounded down: a score of 300 gives 3.
			money_count = Mathf.FloorToInt(score/100);
			// Shows the balance plus the pending coins, e.g. "50 + 3"; the coroutine later moves
			// them across one by one.
			money_text.text = buff_dict["money"].ToString() + " + " + money_count.ToString();

			StartCoroutine (anim_interface ());
			}
		

	}

	/// <summary>
	/// Results sequence, started once from the finish trigger; each star, label and counter appears
	/// after a timer_a pause.
	/// </summary>
	IEnumerator anim_interface(){
		yield return new WaitForSeconds (timer_a);
		// The checks are nested so stars fill in order and stop at star_count; each one shrinks
		// from triple scale to normal over four physics steps, with a sound.
		if (star_count >= 1) {
			stars [0].transform.localScale = new Vector3 (3f, 3f, 1f);
			stars [0].GetComponent<Image> ().sprite = filled_star;
			yield return new WaitForFixedUpdate ();
			star_sound.Play ();
			stars [0].transform.localScale = new Vector3 (2f, 2f, 1f);
			yield return new WaitForFixedUpdate ();
			stars [0].transform.localScale = new Vector3 (1.6f, 1.6f, 1f);
			yield return new WaitForFixedUpdate ();
			stars [0].transform.localScale = new Vector3 (1.3f, 1.3f, 1f);
			yield return new WaitForFixedUpdate ();
			stars [0].transform.localScale = new Vector3 (1f, 1f, 1f);
			yield return new WaitForSeconds (timer_a);

			if (star_count >= 2) {
				stars [1].transform.localScale = new Vector3 (3f, 3f, 1f);
				stars [1].GetComponent<Image> ().sprite = filled_star;
				yield return new WaitForFixedUpdate ();
				star_sound.Play ();
				stars [1].transform.localScale = new Vector3 (2f, 2f, 1f);
				yield return new WaitForFixedUpdate ();
				stars [1].transform.localScale = new Vector3 (1.6f, 1.6f, 1f);
				yield return new WaitForFixedUpdate ();
				stars [1].transform.localScale = new Vector3 (1.3f, 1.3f, 1f);
				yield return new WaitForFixedUpdate ();
				stars [1].transform.localScale = new Vector3 (1f, 1f, 1f);
				yield return new WaitForSeconds (timer_a);
				if (star_count >= 3) {
					stars [2].transform.localScale = new Vector3 (3f, 3f, 1f);
					stars [2].GetComponent<Image> ().sprite = filled_star;
					yield return new WaitForFixedUpdate ();
					star_sound.Play ();
					stars [2].transform.localScale = new Vector3 (2f, 2f, 1f);
					yield return new WaitForFixedUpdate ();
					stars [2].transform.localScale = new Vector3 (1.6f, 1.6f, 1f);
					yield return new WaitForFixedUpdate ();
					stars [2].transform.localScale = new Vector3 (1.3f, 1.3f, 1f);
					yield return new WaitForFixedUpdate ();
					stars [2].transform.localScale = new Vector3 (1f, 1f, 1f);
					yield return new WaitForSeconds (timer_a);
				}
			}
		}

		time_text.SetActive (true);

		float _time_tmp = 0f;


		// Updates the time label with a tick sound until _time_tmp reaches the level time.
		while (_time_tmp < _time){
			yield return new WaitForSeconds (timer_b);
			_time_tmp += _time / 20;
			_time_tmp = Mathf.Min (_time_tmp, _time);
			time_sound.Play ();
			// Milliseconds / 10 gives hundredths, so 75.43 s shows as 1:15:43.
			time_text.GetComponent<Text> ().text = string.Format ("{0:d}:{1:d2}:{2:d2}",
				TimeSpan.FromSeconds (_time_tmp).Minutes,
				TimeSpan.FromSeconds (_time_tmp).Seconds,
				TimeSpan.FromSeconds (_time_tmp).Milliseconds / 10);
		}
		yield return new WaitForSeconds (timer_a);

		// Same test as the save merge: a slower run against a real old time shows the old record,
		// otherwise the new-record badge pops in.
		if (_time > _time_old && _time_old > 1) {
			old_time_.SetActive (true);
			record_time_text.text = string.Format ("{0:d}:{1:d2}:{2:d2}",
				TimeSpan.FromSeconds (_time_old).Minutes,
				TimeSpan.FromSeconds (_time_old).Seconds,
				TimeSpan.FromSeconds (_time_old).Milliseconds / 10);
			
		} else {
			new_record.transform.localScale = new Vector3 (2f, 2f, 1f);
			new_record.SetActive(true);
			yield return new WaitForFixedUpdate ();
			new_record.transform.localScale = new Vector3 (1.6f, 1.6f, 1f);
			yield return new WaitForFixedUpdate ();
			new_record.transform.localScale = new Vector3 (1.3f, 1.3f, 1f);
			yield return new WaitForFixedUpdate ();
			star_sound.Play ();
			new_record.transform.localScale = new Vector3 (1f, 1f, 1f);
		} 

		yield return new WaitForSeconds (timer_a);

		float score_text_tmp = 0f;

		score_result.enabled = true;

		while (score_text_tmp < score){
			yield return new WaitForSeconds (timer_b);
			score_text_tmp += score / 20;
			score_text_tmp = Mathf.Min (score_text_tmp, score);
			time_sound.Play();
			score_result.text = Mathf.FloorToInt(score_text_tmp).ToString();
		}

		yield return new WaitForSeconds (timer_a);

		// Shows the stored score when it beats this run, otherwise the new-score badge.
		if (score_old > score) {
			old_score_.SetActive (true);
			record_score_text.text = score_old.ToString ();
		} else {
			new_record_score.transform.localScale = new Vector3 (2f, 2f, 1f);
			new_record_score.SetActive (true);
			yield return new WaitForFixedUpdate ();
			new_record_score.transform.localScale = new Vector3 (1.6f, 1.6f, 1f);
			yield return new WaitForFixedUpdate ();
			new_record_score.transform.localScale = new Vector3 (1.3f, 1.3f, 1f);
			yield return new WaitForFixedUpdate ();
			star_sound.Play ();
			new_record_score.transform.localScale = new Vector3 (1f, 1f, 1f);
		}
		
		yield return new WaitForSeconds (timer_a);
		coins_result.SetActive (true);
		yield return new WaitForSeconds(timer_a);


		// Moves coins one per tick from the pending count to the balance, then writes the
		// dictionary back through buff_save.
		while (money_count > 0){
			yield return new WaitForSeconds (timer_b);
			money_count--;
			buff_dict["money"]++;
			coin_sound.Play ();
			money_text.text = buff_dict["money"].ToString() + " + " + money_count.ToString();
		}
		money_text.text = buff_dict["money"].ToString();
		buff_save.save(buff_dict);
		panel.SetActive (false);
	} 

	/// <summary>
	/// Lets a UI control skip the results pauses; the coroutine reads timer_a and timer_b at every
	/// wait, so all later waits become zero-length.
	/// </summary>
	public void finish_anim(){
		timer_a = 0f;
		timer_b = 0f;
	}
     
	// Остановка объекта, заставляем его замереть
	void stop_motion()
	{
	
		end_menu.SetActive (true); // Делаем активным меню конца уровня

		// Делаем прозрачным меню
		GetComponentInChildren<CanvasRenderer>().SetAlpha(0.0f);
		// The menu starts invisible and fades to 0.85 alpha over one second, ignoring the time
		// scale.
		GetComponentInChildren<Image>().CrossFadeAlpha(0.85f, 1, true);
		actor.GetComponent<actor>().alive = false;

		StartCoroutine ("end_level_anim");

		
	} 
	IEnumerator end_level_anim(){
		Animation actor_anim_tmp = actor.transform.Find ("actor_anim").GetComponent<Animation>();

		actor_anim_tmp.Play ("stop");

		// Higher drag brakes the actor; the coroutine waits until its speed falls under 0.1, plays
		// the finish clip, then after 0.3 s gives an upward impulse.
		actor.GetComponent<Rigidbody2D> ().drag = 2;

		yield return new WaitUntil (()=> actor.GetComponent<Rigidbody2D> ().velocity.magnitude < 0.1f);

		actor.transform.Find ("actor_anim").GetComponent<Animation>().Play ("finish");

		yield return new WaitForSeconds (0.3f);
		actor.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, 50), ForceMode2D.Impulse);
	}
				
	// Кнопка ""следующий уровень""
	public void next_lvl() {
		load_start = true;
		fader.enabled = true;
		// After the last scene in the build, loads scene 0.
		if (SceneManager.sceneCountInBuildSettings > scn_id + 1) {
			SceneManager.LoadScene (scn_id + 1, LoadSceneMode.Single);
		} else {
			SceneManager.LoadScene (0, LoadSceneMode.Single);
		}
		Time.timeScale = 1.0f; // Убираем паузу в игре
	}
	// Кнопка ""перезапуск""
	public void restart() {
		load_start = true;
		fader.enabled = true;
		SceneManager.LoadScene (scn_id, LoadSceneMode.Single);
		Time.timeScale = 1.0f; // Убираем паузу в игре
	}

	// Кнопка ""главное меню""
	public void exit_game() {
		load_start = true;
		fader.enabled = true;
		SceneManager.LoadScene ("main_menu", LoadSceneMode.Single);
		Time.timeScale = 1.0f; // Убираем паузу в игре
	}
		
	// Вывод текущего времени
	void OnGUI() {

		// Live timer with tenths of a second: 75.43 s shows as 1:15:4.
		real_time.text = string.Format ("{0:d}:{1:d2}:{2:d1}",
			TimeSpan.FromSeconds (_time).Minutes,
			TimeSpan.FromSeconds (_time).Seconds,
			TimeSpan.FromSeconds (_time).Milliseconds / 100);
	}
}
