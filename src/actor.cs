/*
 * Runs a physics-driven runner character. Each fixed step turns velocity into a signed speed,
 * tests for ground with an overlap circle, picks a run, stay or look-back clip, and while alive
 * and grounded pushes the body forward against a drag that grows with the square of speed. A
 * sudden change in speed or a hard collision calls death, which acts once: it counts the death in
 * PlayerPrefs, frees the limb bodies, halves time scale, bends the music pitch and shows the
 * game-over menu after a delay. fall_time links the airborne and landing animation helpers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class actor : MonoBehaviour {
    public Rigidbody2D actor_test;
    public GameObject lineRen;
    public GameObject lineRenAndroid;
    public bool grounded;
    public bool alive = true;

    public LayerMask whatIsGround;
    public float groundRadius = .3f;
    public float force_main = 90;
    public float max_axel = 680;
    public float max_rel_vel = 14;
    public Animation anim_act;
    public GameObject[] footAndHands;
    float fps;  
    float fall_time;
    float act_speed;
    float old_speed;
    float axel;    
    Vector2 normal_ground;
    AudioSource bg_music_m;
    AudioSource bg_music_f;



    void Awake () 
	{
        actor_test = GetComponent <Rigidbody2D> ();
        anim_act = transform.Find("actor_anim").GetComponent<Animation>();
        bg_music_m = GameObject.Find("bg_music").transform.Find("main").GetComponent<AudioSource>();
        bg_music_f = GameObject.Find("bg_music").transform.Find("fono").GetComponent<AudioSource>();
	}

    private void Start()
    {
        bg_music_f.pitch = 1;
        bg_music_m.pitch = 1;

    }

    void Update()
    {
        
    }

	void FixedUpdate () 
	{
        // The speed magnitude takes the sign of horizontal motion, so a velocity of (-3, 4) gives
        // -5 and counts as moving backwards.
        act_speed = actor_test.velocity.magnitude;
        if (actor_test.velocity.x < 0)
        {
            act_speed *= -1;
        }

        // The probe circle sits 0.1 right of and 0.7 below the body position and only counts
        // colliders on whatIsGround layers.
        grounded = Physics2D.OverlapCircle(new Vector2(actor_test.position.x + 0.1f, actor_test.position.y - 0.7f), groundRadius, whatIsGround);
        // Only locomotion clips are replaced here, so fall and after_fall play out untouched.
        if (anim_act.IsPlaying("run") || anim_act.IsPlaying("run_up") || anim_act.IsPlaying("stay") || anim_act.IsPlaying("look_back"))
        {
            if (act_speed > 0.2f)
            {
                anim_act.CrossFade("run");
                // Clip speed follows body speed, e.g. 10 units per second plays run at double
                // rate.
                anim_act["run"].speed = (act_speed / 5);
            }
            else
            {
                if (act_speed < -0.1f)
                {
                    anim_act.CrossFade("look_back");
                }
                else
                {
                    anim_act.CrossFade("stay");
                }
            }
        }
        if (alive)
        {
            if (grounded)
            {
                anim_after_fall();
                // Force is force_main forward, minus 0.9 times speed squared along the velocity,
                // plus an upward push of 25 times the slope normal's x. Moving at (5, 0) on flat
                // ground gives 90 - 22.5 = 67.5 forward; push and drag balance near speed 10.
                actor_test.AddForce(new Vector2(force_main, 0) - actor_test.velocity.normalized * Mathf.Pow(actor_test.velocity.magnitude, 2) * 0.9f + new Vector2(0, Mathf.Abs(normal_ground.x) * 25));
            }
            else
            {
                anim_fall();
            }
        }


        // Acceleration is the change in |vx| + |vy| since the last step divided by the fixed step;
        // dropping from 14 to 0 within a 0.02 s step gives 700, above the default 680, and kills
        // the character.
        axel = Mathf.Abs((Mathf.Abs(actor_test.velocity.x) + Mathf.Abs(actor_test.velocity.y) - old_speed) / Time.fixedDeltaTime);
        if (axel > max_axel)
        {
            death();
        }

        // Stored after the check so the next step compares against this one.
        old_speed = Mathf.Abs(actor_test.velocity.x) + Mathf.Abs(actor_test.velocity.y);

    }


    public void anim_run()
    {
        if (alive)
        {
            anim_act.CrossFade("run");
        }
    }
   

    void anim_fall()
    {
        if (anim_act.IsPlaying("run") || anim_act.IsPlaying("run_up") || anim_act.IsPlaying("stay") || anim_act.IsPlaying("look_back") || !anim_act.isPlaying)
        {
            // Falling is shown only after more than 0.2 s in the air, so short hops keep the
            // running clip.
            if (fall_time > 0.2)
            {
                anim_act["run_up"].weight = 0;
                anim_act.CrossFade("fall");
            }
        }
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this sums airborne time.
        fall_time += Time.deltaTime;
    }

    void anim_after_fall()
    {
        // A landing after more than 0.5 s airborne plays after_fall and returns to run 0.5 s
        // later; a shorter fall goes straight back to run.
        if (fall_time > 0.5f)
        {
            if (anim_act.IsPlaying("fall") || !anim_act.isPlaying)
            {
                anim_act.Play("after_fall");
                Invoke("anim_run", 0.5f);
            }
        }
        else
        {
            if (anim_act.IsPlaying("fall"))
            {
                anim_run();
            }
        }
        // Reset on every grounded step, so fall_time only measures the current airborne stretch.
        fall_time = 0;
    }

    void run_up()
    {
    }

    void rotate_x()
    {
		if (GetComponent<Rigidbody2D>().gravityScale < 0) {
			transform.Rotate (180,0,0);
		} else if (GetComponent<Rigidbody2D>().gravityScale > 0) {
			transform.Rotate (0,0,0);
		}
    }

    /// <summary>
    /// Adds ink to each line drawer whose object is active; if both are active, both receive it.
    /// </summary>
    public void drag_int(int ink_vol)
    {
        if (lineRen.activeSelf)
        {
            lineRen.GetComponent<lines>().ink += ink_vol;
        }
        if (lineRenAndroid.activeSelf)
        {
            lineRenAndroid.GetComponent<lines_android>().ink += ink_vol;
        }
    }

    public void death()
	{
		// The alive check makes repeated hits after the first one do nothing.
		if (alive) {
			int death_count = PlayerPrefs.GetInt ("death_count", 0);
			PlayerPrefs.SetInt ("death_count", death_count + 1);
			// Indices 0 to 8 are used, so footAndHands needs at least nine entries; element 8 is
			// also repositioned below.
			for (int i = 0; i < 9; i++) {
				footAndHands [i].GetComponent<Rigidbody2D> ().simulated = true;
			}
			actor_test.freezeRotation = false;
			anim_act.Stop ();

			alive = false;
			footAndHands [8].transform.eulerAngles = new Vector3 (0, 0, -13);
			footAndHands [8].transform.localPosition = new Vector3 (0, 0, 0);
			// Invoke and WaitForSeconds follow scaled time, so at 0.5 the menu appears after about
			// two real seconds, and death_show_menu restores normal speed.
			Time.timeScale = 0.5f;
			StartCoroutine(change_bg_music_speed());
			Invoke ("death_show_menu", 1);
			// Disabling this collider stops the level end from reacting after death.
			GameObject.Find ("end_of_lvl").GetComponent<BoxCollider2D>().enabled=false;
		}
    }

    /// <summary>
    /// Pitch steps from 1.0 (i = 10) down to 0.73 (i = 1), holds half a second, climbs from 0.7
    /// back through 0.97, then is set to 1.
    /// </summary>
    IEnumerator change_bg_music_speed()
    {
        float i = 10;
        while (i > 0)
        {
            //async audio
            bg_music_f.mute = true;
            bg_music_m.mute = true;
            bg_music_f.pitch = 0.7f + i * 0.03f;
            bg_music_m.pitch = 0.7f + i * 0.03f;
            bg_music_f.mute = false;
            bg_music_m.mute = false;
            i--;
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(0.5f);
        while (i < 10)
        {
            bg_music_f.pitch = 0.7f + i * 0.03f;
            bg_music_m.pitch = 0.7f + i * 0.03f;
            i++;
            yield return new WaitForSeconds(0.05f);
        }
        bg_music_f.pitch = 1;
        bg_music_m.pitch = 1;
    }

    public GameObject gameover; 
    void death_show_menu()
    {
        Time.timeScale = 1;
        gameover.SetActive(true);
        gameover.GetComponent<pause_menu>().gameover_menu();
    } 
    
    void OnCollisionEnter2D(Collision2D coll)
    {
        // Any collision whose relative speed exceeds max_rel_vel, 14 by default, is fatal.
        if (coll.relativeVelocity.magnitude > max_rel_vel)
        {
            death();
        }
    }

    void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.transform.CompareTag("ground"))
        {
            // Only the first contact's normal is kept; touching anything not tagged ground zeroes
            // it, which removes the slope lift in FixedUpdate.
            normal_ground = coll.contacts[0].normal;
        }
        else
        {
            normal_ground = Vector2.zero;
        }
    }

    void OnGUI()
    {
    }
}
