/*
 * Fills one row of a level record: the label is the GameObject's name, the first star_count star
 * images (up to three) get the filled sprite, time is shown as minutes:seconds:hundredths, and the
 * score is floored.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class record_line : MonoBehaviour

{
    public int star_count;
    public float time;
    public float score;
    public Text no_lvl;
    public Image[] stars;
    public Text time_text;
    public Text score_text;
    public Sprite star_filled;

    void Start()
    {
        no_lvl.text = gameObject.name;

        // stars needs three entries once star_count reaches 3; counts above 3 still fill only
        // three.
        if (star_count > 0)
        {
            stars[0].sprite = star_filled;
            if (star_count > 1)
            {
                stars[1].sprite = star_filled;
                if (star_count > 2)
                {
                    stars[2].sprite = star_filled;
                }
            }
        }

        // Minutes is the TimeSpan component, so hours drop out: 75.25 s shows 1:15:25, while 3700
        // s shows 1:40:00.
        TimeSpan t = TimeSpan.FromSeconds(time);
        time_text.text = string.Format("{0:d}:{1:d2}:{2:d2}",
                                t.Minutes,
                                t.Seconds,
                                t.Milliseconds / 10);

        score_text.text = Mathf.FloorToInt(score).ToString();

    }

}
