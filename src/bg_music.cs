/*
 * Plays one background track that survives scene loads, choosing the menu clip for the main_menu
 * and logo scenes and the game clip for any other scene. Update compares the active scene with
 * player_id, which remembers the last choice, so a crossfade starts only when the choice changes.
 * Each switch stops running fades first, so two fades never drive the mixer at once. Fades work on
 * the masterVolume mixer parameter in decibels, not on the source volume.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;


public class bg_music : MonoBehaviour
{
    AudioSource bg_music_source;
    public AudioClip menu_clip;
    public AudioClip game_clip;
    public AudioMixer masterMixer;

    /// <summary>
    /// -1 matches neither choice, so the first Update always starts a clip.
    /// </summary>
    int player_id = -1;


    void Start()
    {
        DontDestroyOnLoad(gameObject);
        bg_music_source = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "main_menu" || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "logo")
        {
            if (player_id != 0)
            {
                player_id = 0;
                // StopAllCoroutines halts only coroutines on this component, cutting any fade in
                // progress.
                StopAllCoroutines();
                StartCoroutine(change_music(menu_clip));
            }
        }
        else
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "main_menu" && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "logo" && player_id != 1)
            {
                player_id = 1;
                StopAllCoroutines();
                StartCoroutine(change_music(game_clip));
            }
        }
    }

    /// <summary>
    /// Steps masterVolume from 0 dB down to -80 dB in eleven steps of 0.05 s, swaps and starts the
    /// clip while silent, then steps back up the same table, about 1.1 s of scaled time in all.
    /// </summary>
    IEnumerator change_music(AudioClip clip_bg)
    {
        float time_bg = 0.05f;
        // The decibel steps widen from about 1 to 31 as the level drops, so the early part of the
        // fade changes little.
        masterMixer.SetFloat("masterVolume", 0);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", -1);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", -1.6f);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", -2.6f);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", -4.3f);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", -7);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", -11);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", -18);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", -30);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", -49);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", -80);
        yield return new WaitForSeconds(time_bg);

        // The new clip starts from the beginning while the mixer sits at -80 dB.
        bg_music_source.clip = clip_bg;
        bg_music_source.Play();

        masterMixer.SetFloat("masterVolume", -80);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", -49);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", -30);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", -18);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", -11);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", -7);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", -4.3f);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", -2.6f);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", -1.6f);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", -1);
        yield return new WaitForSeconds(time_bg);
        masterMixer.SetFloat("masterVolume", 0);
        yield return new WaitForSeconds(time_bg);
    }

    /// <summary>
    /// Alternative fade to the menu clip: masterVolume is lowered by n / 3 every 0.025 s while n
    /// grows, then raised while n shrinks. n / 3 is integer division, so steps are 0 for n of 1 and
    /// 2, 1 for 3 to 5, 2 for 6 to 8, and so on.
    /// </summary>
    IEnumerator change_music_0()
    {
        int n = 1;
        masterMixer.SetFloat("masterVolume", 0);
        float volume_m;
        masterMixer.GetFloat("masterVolume", out volume_m);
        while (volume_m > -70)
        {
            volume_m -= n / 3;
            n++;
            Debug.Log(n);
            masterMixer.SetFloat("masterVolume", volume_m);
            yield return new WaitForSeconds(0.025f);
        }

        bg_music_source.clip = menu_clip;
        bg_music_source.Play();
        while (volume_m < 0)
        {
            volume_m += n / 3;
            n--;
            Debug.Log(n);
            masterMixer.SetFloat("masterVolume", volume_m);
            yield return new WaitForSeconds(0.025f);
        }
        masterMixer.SetFloat("masterVolume", 0);

        Debug.Log("main Ёп-т!");
    }

    /// <summary>
    /// Same ramp as change_music_0, but with the game clip and 0.05 s steps.
    /// </summary>
    IEnumerator change_music_1()
    {
        int n = 1;
        masterMixer.SetFloat("masterVolume", 0);
        float volume_m;
        masterMixer.GetFloat("masterVolume", out volume_m);
        while (volume_m > -70)
        {
            volume_m -= n / 3;
            n++;
            Debug.Log(n);
            masterMixer.SetFloat("masterVolume", volume_m);
            yield return new WaitForSeconds(0.05f);
        }

        bg_music_source.clip = game_clip;
        bg_music_source.Play();
        while (volume_m < 0)
        {
            volume_m += n / 3;
            n--;
            Debug.Log(n);
            masterMixer.SetFloat("masterVolume", volume_m);
            yield return new WaitForSeconds(0.05f);
        }
        masterMixer.SetFloat("masterVolume", 0);

        Debug.Log("game Ёп-т!");
    }
    /// <summary>
    /// Logs the active scene's name and build index.
    /// </summary>
    public void get_id_scn()
    {
        Debug.Log(SceneManager.GetActiveScene().name + " " + SceneManager.GetActiveScene().buildIndex);
    }
}
