// One short test a job of ../shared/jobs.md, through the scenes that example/ builds.
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static game;

/// <summary>
/// Each fact drives one player-visible job through the scenes: it starts from a known state with
/// fresh, menu, level or play, waits with run between steps, then checks objects, PlayerPrefs,
/// mixer values and the save files.
/// </summary>
public class jobs_tests {
  [Fact]
  public void splash_fades_the_logo_sets_colour_prefs_and_hands_over_to_the_menu() {
    fresh();
    SceneManager.LoadScene(0);
    run(1);
    // One second in, the fader alpha must lie strictly between 0.01 and 0.99, so the fade has
    // started but not yet finished.
    Assert.InRange(get<Image>("fader").color.a, 0.01f, 0.99f);
    // The -1 default makes a missing color_main key fail the check instead of passing as 0.
    Assert.Equal(0, PlayerPrefs.GetInt("color_main", -1));
    Assert.Equal(1, PlayerPrefs.GetInt("color_bg"));
    // Six more seconds cover the hand-over: the menu scene is active, the logo is gone and the
    // background music object has come along and is active.
    run(6);
    Assert.Equal("main_menu", scene);
    Assert.Null(find("logo"));
    Assert.True(find("bg_music").activeSelf);
  }

  [Fact]
  public void music_fades_to_the_menu_track_then_to_the_game_track() {
    menu();
    AudioSource main = find("bg_music").transform.Find("main").GetComponent<AudioSource>();
    Assert.Equal("menu", get<AudioSource>("bg_music").clip.name);
    // The inner "main" source starts silent and is expected at volume 1 and pitch 1 once the game
    // track is playing.
    Assert.Equal(0, main.volume);
    click("start");
    run(0.3f);
    // Sampled 0.3 s after the click, masterVolume must already be below -1, so a fade-out is under
    // way before the clip switches to "game"; three seconds later it is back at 0.
    scenes.mixer.GetFloat("masterVolume", out float fading);
    Assert.True(fading < -1);
    run(3);
    scenes.mixer.GetFloat("masterVolume", out float volume);
    Assert.Equal(0, volume);
    Assert.Equal("game", get<AudioSource>("bg_music").clip.name);
    // The third argument is the number of decimal places compared, so the volume must round to 1
    // at three places.
    Assert.Equal(1, main.volume, 3);
    Assert.Equal(1, main.pitch, 3);
  }

  [Fact]
  public void first_run_makes_both_save_files_and_a_later_run_keeps_them() {
    menu();
    // A first run writes level_0 as complete with zero stars, time and score, and the buff file
    // holds money and buff_5 entries at zero.
    Assert.Contains("<level_0 complete=\"true\" star_count=\"0\" time=\"0\" score=\"0\" />", file("SaveData.sav"));
    Assert.Contains("<money count=\"0\" />", file("BuffSave.sav"));
    Assert.Contains("<buff_5 count=\"0\" />", file("BuffSave.sav"));
    // save_levels takes one comma string per level, in the order complete, stars, time, score,
    // matching the attribute order of the XML above.
    save_levels("true,0,0,0", "true,2,40,300");
    // Reloading the menu after level_1 has been written checks that startup keeps an existing save
    // instead of replacing it with first-run defaults.
    SceneManager.LoadScene("main_menu");
    run(0.1f);
    Assert.Contains("level_1", file("SaveData.sav"));
  }

  [Fact]
  public void menu_buttons_go_to_level_select_at_normal_speed_and_quit() {
    menu();
    click("start");
    run(0.1f);
    Assert.Equal("level_select", scene);
    // The level select must open with timeScale at 1, because pause, hints, teleports and deaths
    // elsewhere change it.
    Assert.Equal(1, Time.timeScale);
    // A new menu is loaded before pressing exit, because the start click has left the level select
    // on screen.
    menu();
    click("exit");
    Assert.True(Loop.quit);
  }

  [Fact]
  public void sound_buttons_mute_and_unmute_and_the_volume_is_kept() {
    menu();
    main_menu menu_scr = get<main_menu>("main_menu");
    click("settings");
    click("music");
    scenes.mixer.GetFloat("music_volume", out float muted);
    // Muting puts the music group at -80, disables the slider and swaps the sprite; the second
    // click restores -5.01 rather than 0, so unmuting returns to the kept level.
    Assert.Equal(-80, muted);
    Assert.False(menu_scr.slider_music.interactable);
    Assert.Same(menu_scr.sound_off, get<Image>("music").sprite);
    click("music");
    scenes.mixer.GetFloat("music_volume", out float on);
    Assert.Equal(-5.01f, on, 2);
    Assert.Same(menu_scr.sound_on, get<Image>("music").sprite);
    // Setting a Unity slider's value fires its change handler, so 12 here puts the sfx group at
    // 3.33.
    menu_scr.slider_sfx.value = 12;
    scenes.mixer.GetFloat("sfx_volume", out float sfx);
    Assert.Equal(3.33f, sfx, 2);
    click("back");
    // Both groups are zeroed before the reload, so the -5.01 and 3.33 read afterwards, and the
    // music slider at -15, can only come from the kept settings applied at startup.
    scenes.mixer.SetFloat("music_volume", 0);
    scenes.mixer.SetFloat("sfx_volume", 0);
    SceneManager.LoadScene("main_menu");
    run(0.1f);
    Assert.Equal(-15, get<main_menu>("main_menu").slider_music.value, 2);
    scenes.mixer.GetFloat("music_volume", out float music_restored);
    scenes.mixer.GetFloat("sfx_volume", out float sfx_restored);
    Assert.Equal(-5.01f, music_restored, 2);
    Assert.Equal(3.33f, sfx_restored, 2);
  }

  [Fact]
  public void colour_buttons_paint_the_materials_and_keep_the_choice() {
    menu();
    main_menu menu_scr = get<main_menu>("main_menu");
    click("settings");
    click("color_main_2");
    click("color_bg_3");
    // Main preset 2 paints materials 0 and 3, background preset 3 paints material 4, and both
    // indices are written to PlayerPrefs.
    Assert.Equal((Color)menu_scr.color_presets[2], scenes.materials[0].color);
    Assert.Equal((Color)menu_scr.color_presets[2], scenes.materials[3].color);
    Assert.Equal((Color)menu_scr.color_presets[3], scenes.materials[4].color);
    Assert.Equal(2, PlayerPrefs.GetInt("color_main"));
    Assert.Equal(3, PlayerPrefs.GetInt("color_bg"));
    // Only the main colour is changed back before the reload, so the reload must bring back main
    // preset 0 and keep background preset 3.
    click("color_main_0");
    SceneManager.LoadScene("main_menu");
    run(0.1f);
    Assert.Equal((Color)menu_scr.color_presets[0], scenes.materials[0].color);
    Assert.Equal((Color)menu_scr.color_presets[3], scenes.materials[4].color);
    Assert.Equal(3, PlayerPrefs.GetInt("color_bg"));
  }

  [Fact]
  public void delete_data_removes_the_records_and_the_death_count() {
    menu();
    // Three records give delete something to remove; afterwards only level_0 is left, level_1
    // stays playable and level_2 is locked again.
    save_levels("true,0,0,0", "true,3,40,300", "true,2,50,200");
    PlayerPrefs.SetInt("death_count", 4);
    click("settings");
    click("delete");
    // Back and start are pressed so the level select is built from the file as delete left it.
    click("back");
    click("start");
    run(0.1f);
    Assert.DoesNotContain("level_1", file("SaveData.sav"));
    Assert.Contains("level_0", file("SaveData.sav"));
    Assert.True(get<Button>("level_1").interactable);
    Assert.False(get<Button>("level_2").interactable);
    // The -1 default tells a death_count reset to 0 apart from a key that is missing.
    Assert.Equal(0, PlayerPrefs.GetInt("death_count", -1));
  }

  [Fact]
  public void labels_are_russian_on_a_russian_system_and_unknown_text_stays() {
    // The current culture is kept and put back in the finally block, so a failed assertion cannot
    // leave later tests running under ru-RU.
    CultureInfo culture = CultureInfo.CurrentUICulture;
    menu();
    Assert.Equal("Start", find("start").transform.Find("Text").GetComponent<Text>().text);
    try {
      CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
      // The menu is loaded again after switching culture so its labels are built under ru-RU.
      menu();
      Assert.Equal("Старт", find("start").transform.Find("Text").GetComponent<Text>().text);
      Assert.Equal("Присоединяйтесь к нам!", find("join_tw").transform.Find("Text").GetComponent<Text>().text);
    } finally {
      CultureInfo.CurrentUICulture = culture;
    }
  }

  [Fact]
  public void a_click_plays_the_click_sound() {
    menu();
    click("start");
    // No run call comes between click and check, so the click sound must already be playing when
    // the click returns.
    Assert.True(find("bg_music").transform.Find("butt_click").GetComponent<AudioSource>().isPlaying);
  }

  [Fact]
  public void records_show_deaths_and_a_line_per_played_level() {
    fresh();
    // The second record has time 75.43, shown as 1:15:43: 75 whole seconds become 1 minute 15, and
    // the .43 fraction becomes the last field.
    save_levels("true,0,0,0", "true,2,75.43,300", "true,3,20,900");
    PlayerPrefs.SetInt("death_count", 3);
    boot();
    click("records");
    run(0.1f);
    Assert.Equal("3", get<Text>("count").text);
    // Record lines are named by level number, so level_0 gets none and only levels 1 and 2 appear.
    record_line first = get<record_line>("1"), second = get<record_line>("2");
    Assert.Equal("1", first.no_lvl.text);
    Assert.Equal("1:15:43", first.time_text.text);
    Assert.Equal("300", first.score_text.text);
    // Star images are indexed from 0: with 2 stars, stars[1] has the blank sprite and stars[2]
    // none; with 3 stars, stars[2] is filled.
    Assert.Same(scenes.blank, first.stars[1].sprite);
    Assert.Null(first.stars[2].sprite);
    Assert.Equal("2", second.no_lvl.text);
    Assert.Equal("900", second.score_text.text);
    Assert.Same(scenes.blank, second.stars[2].sprite);
    // A cut-off XML file makes the read fail; the records screen then shows no lines, the content
    // height stays 40 and nothing named "1" exists.
    File.WriteAllText(Path.Combine(Application.persistentDataPath, "SaveData.sav"), "<root><level_0 complete=");
    SceneManager.LoadScene("main_menu");
    run(0.1f);
    click("records");
    run(0.1f);
    Assert.Equal(40, get<RectTransform>("content").sizeDelta.y);
    Assert.Null(find("1"));
  }

  [Fact]
  public void level_select_unlocks_the_next_level_loads_it_and_goes_back() {
    fresh();
    save_levels("true,0,0,0", "true,2,40,300");
    boot();
    click("start");
    run(0.1f);
    // A completed level_1 unlocks level_2: its button is interactable and its lock child is
    // hidden.
    Assert.True(get<Button>("level_2").interactable);
    Assert.False(find("level_2").transform.Find("lock").gameObject.activeSelf);
    Assert.Same(scenes.blank, get<level_button>("level_1").stars[1].GetComponent<Image>().sprite);
    click("level_2");
    run(0.1f);
    Assert.Equal("level_2", scene);
    // Loading level_select directly and pressing back leads to the logo scene, not main_menu.
    SceneManager.LoadScene("level_select");
    run(0.1f);
    click("back");
    run(0.1f);
    Assert.Equal("logo", scene);
  }

  [Fact]
  public void shop_shows_the_coins_sells_a_buff_and_saves_on_close() {
    menu();
    // save_buffs takes money first, then buff counts in order: 120 coins, buff_1 at 0, buff_2 at
    // 2; count[0] shows coins and count[n] buff n.
    save_buffs(120, 0, 2);
    click("start");
    run(0.1f);
    click("shop_open");
    run(0.1f);
    shop shop_scr = get<shop>("shop");
    Assert.Equal("120", shop_scr.count[0].text);
    Assert.Equal("2", shop_scr.count[2].text);
    // buy_1 takes coins from 120 to 70, so it costs 50, and raises buff_1 to 1; the file is
    // checked after close.
    click("buy_1");
    Assert.Equal("70", shop_scr.count[0].text);
    Assert.Equal("1", shop_scr.count[1].text);
    click("close");
    Assert.Contains("<money count=\"70\" />", file("BuffSave.sav"));
    Assert.Contains("<buff_1 count=\"1\" />", file("BuffSave.sav"));
    // Deleting the buff file before reopening the shop checks that a missing file reads as zero
    // coins.
    File.Delete(Path.Combine(Application.persistentDataPath, "BuffSave.sav"));
    SceneManager.LoadScene("level_select");
    run(0.1f);
    click("shop_open");
    run(0.1f);
    Assert.Equal("0", get<shop>("shop").count[0].text);
  }

  [Fact]
  public void a_finished_video_gives_100_coins() {
    menu();
    click("start");
    run(0.1f);
    click("shop_open");
    run(0.1f);
    // A completed video adds 100 coins, seen both in the shop counter and in the message text.
    click("get_coins");
    Assert.Equal("100", get<shop>("shop").count[0].text);
    Assert.Equal("+100 coins", find("message").transform.Find("Text").GetComponent<Text>().text);
  }

  [Fact]
  public void share_and_social_buttons_open_their_addresses() {
    menu();
    // output captures what is printed while the six share and join buttons are clicked, and every
    // OpenURL call appears in it.
    string printed = output(() => {
      foreach (string name in new[] { "share_vk", "share_tw", "join_vk", "join_fb", "join_tw", "share_butt" }) click(name);
    });
    Assert.Contains("OpenURL http://m.vk.com/share.php?url=https://play.google.com/store/apps/details?id=com.DefaultCompany.game&title=", printed);
    // The share link carries the store address percent-encoded as a query parameter.
    Assert.Contains("&url=https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails%3Fid%3Dcom.DefaultCompany.game&lang=ru", printed);
    Assert.Contains("OpenURL http://twitter.com/intent/tweet?text=", printed);
    Assert.Contains("OpenURL https://social.example/studio_vk", printed);
    Assert.Contains("OpenURL https://social.example/studio_fb", printed);
    Assert.Contains("OpenURL https://social.example/studio_tw", printed);
    Assert.Contains("&image=http://images.example/1234/ico.png", printed);
  }

  [Fact]
  public void buffs_hold_the_run_until_go_then_apply_and_spend_the_chosen_ones() {
    // level is given save_buffs as setup, so the level opens with one each of buffs 1 to 3 and no
    // coins.
    level(() => save_buffs(0, 1, 1, 1));
    buff_start start = get<buff_start>("buff_start");
    // Before go the run is held: force_main is 0 and drawing is off.
    Assert.Equal(0, hero.force_main);
    Assert.False(get<lines>("lines").allow_draw);
    Assert.True(start.buffs[0].GetComponent<Toggle>().interactable);
    Assert.Equal("1", start.buffs[2].transform.Find("count").Find("Text").GetComponent<Text>().text);
    foreach (GameObject toggle in start.buffs) toggle.GetComponent<Toggle>().isOn = true;
    // With every toggle on, go hides the buff panel and applies all three buffs at once: force 80,
    // no thorns or death zones, timeScale 0.6 and an unlimited max_rel_vel.
    click("go");
    Assert.False(start.gameObject.activeSelf);
    Assert.Equal(80, hero.force_main);
    Assert.True(get<end_lvl>("end_of_lvl").timer_active);
    Assert.True(get<lines>("lines").allow_draw);
    Assert.Empty(GameObject.FindGameObjectsWithTag("thorn"));
    Assert.Empty(GameObject.FindGameObjectsWithTag("death_zone"));
    Assert.Equal(0.6f, Time.timeScale);
    Assert.Equal(Mathf.Infinity, hero.max_rel_vel);
    // Newlines and double spaces are removed so the three buff elements, written on separate
    // indented lines, match as one string with each count spent to 0.
    Assert.Contains("<buff_1 count=\"0\" /><buff_2 count=\"0\" /><buff_3 count=\"0\" />", file("BuffSave.sav").Replace("\n", "").Replace("  ", ""));
  }

  [Fact]
  public void the_actor_runs_on_the_ground_and_animates_falls() {
    play();
    Animation anim = get<Animation>("actor_anim");
    run(1);
    // After a second on the ground the actor moves right faster than 1 and the run clip plays.
    Assert.True(body.velocity.x > 1);
    Assert.True(anim.IsPlaying("run"));
    // Lifting the actor 10 units gives the fall clip; putting it back gives after_fall, then run
    // again 0.6 s later.
    move("actor", 0, 10);
    run(0.7f);
    Assert.True(anim.IsPlaying("fall"));
    move("actor", 0, 0);
    run(0.1f);
    Assert.True(anim.IsPlaying("after_fall"));
    run(0.6f);
    Assert.True(anim.IsPlaying("run"));
    // A leftward velocity alone brings look_back within one 0.02 s step.
    body.velocity = new Vector2(-1, 0);
    run(0.02f);
    Assert.True(anim.IsPlaying("look_back"));
  }

  [Fact]
  public void a_hard_hit_kills_once_with_slow_motion_then_the_game_over_menu() {
    play();
    // A hit at speed 20 kills: the death count becomes 1, a limb body is simulated, time drops to
    // 0.5 and the level end collider is turned off.
    hit("actor", "ground", 0, 20);
    Assert.False(hero.alive);
    Assert.Equal(1, PlayerPrefs.GetInt("death_count"));
    Assert.True(hero.footAndHands[8].GetComponent<Rigidbody2D>().simulated);
    Assert.Equal(0.5f, Time.timeScale);
    Assert.False(get<BoxCollider2D>("end_of_lvl").enabled);
    run(0.2f);
    Assert.True(find("bg_music").transform.Find("main").GetComponent<AudioSource>().pitch < 0.95f);
    // A second hard hit after death must not count again, so death_count stays 1.
    hit("actor", "ground", 0, 20);
    run(2.5f);
    Assert.Equal(1, PlayerPrefs.GetInt("death_count"));
    Assert.True(find("gameover").activeSelf);
    // After 2.5 s the game over panel shows at alpha 0.85 and timeScale is back at 1.
    Assert.Equal(0.85f, get<CanvasRenderer>("gameover").GetAlpha());
    Assert.Equal(1, Time.timeScale);
  }

  [Fact]
  public void the_mouse_draws_a_line_that_spends_ink() {
    play();
    // Three positions produce a two-point line; the ink left is expected at 100 minus 60*5/360,
    // about 99.167, and the bar width is three times that, about 297.5.
    draw(640, 700, 760);
    GameObject line = find("line(Clone)");
    Assert.Equal(2, line.GetComponent<EdgeCollider2D>().points.Length);
    Assert.Equal(2, line.GetComponent<LineRenderer>().positionCount);
    float ink_left = get<lines>("lines").ink;
    Assert.Equal(100 - 60 * 5 / 360f, ink_left, 3);
    Assert.Equal(ink_left * 3, get<RectTransform>("ink_bar").sizeDelta.x, 3);
  }

  [Fact]
  public void a_touch_draws_a_line_that_spends_ink() {
    // touch_screen is set during setup, so the stroke comes from Input.touches and the ink is read
    // from lines_android.
    play(() => scenes.touch_screen = true);
    foreach (float x in new float[] { 640, 700, 760 }) {
      Input.touches = new[] { new Touch { position = new Vector2(x, 500), phase = TouchPhase.Moved } };
      run(0.02f);
    }
    // Clearing the touches and stepping once ends the stroke, after which the line must exist.
    Input.touches = new Touch[0];
    run(0.02f);
    Assert.Equal(2, find("line(Clone)").GetComponent<EdgeCollider2D>().points.Length);
    Assert.True(get<lines_android>("lines_android").ink < 100);
  }

  [Fact]
  public void ink_fills_the_pen_once_and_vanishes() {
    play();
    // Ink is lowered to 50 so the refill shows: the first pickup reaches 80 and the second adds
    // nothing.
    get<lines>("lines").ink = 50;
    touch("ink");
    touch("ink");
    Assert.Equal(80, get<lines>("lines").ink);
    run(0.6f);
    Assert.Null(find("ink"));
  }

  [Fact]
  public void a_star_counts_once_and_vanishes() {
    play();
    touch("star");
    touch("star");
    // The second touch must not raise star_count past 1.
    Assert.Equal(1, get<end_lvl>("end_of_lvl").star_count);
    run(0.6f);
    Assert.Null(find("star"));
  }

  [Fact]
  public void the_level_end_scores_saves_pays_the_coins_and_moves_on() {
    play();
    end_lvl end = get<end_lvl>("end_of_lvl");
    // Two stars and a 40 s time are set by hand before touching the end, which gives score 300,
    // the coin line "0 + 3" and a new level_1 record.
    end.star_count = 2;
    end._time = 40;
    touch("end_of_lvl");
    Assert.False(end.timer_active);
    Assert.Contains("<level_1 complete=\"true\" star_count=\"2\" time=\"40\" score=\"300\" />", file("SaveData.sav"));
    Assert.Equal("0 + 3", end.money_text.text);
    click("skip");
    // After skip and 3 s the coin count reads 3 and is in the buff file; the time reads 0:40:00
    // while real_time reads 0:40:0.
    run(3);
    Assert.Equal("3", end.money_text.text);
    Assert.Contains("<money count=\"3\" />", file("BuffSave.sav"));
    Assert.Same(scenes.blank, end.stars[1].GetComponent<Image>().sprite);
    Assert.Null(end.stars[2].GetComponent<Image>().sprite);
    Assert.Equal("0:40:00", end.time_text.GetComponent<Text>().text);
    Assert.Equal("300", end.score_result.text);
    // With no earlier level_1 record, new_record is expected to be visible.
    Assert.True(end.new_record.activeSelf);
    Assert.Equal("0:40:0", end.real_time.text);
    click("next");
    run(0.1f);
    Assert.Equal("level_2", scene);
  }

  [Fact]
  public void pause_stops_and_resumes_time_reloads_and_leaves() {
    play();
    click("pause");
    // pause sets timeScale to 0 and continue restores 1; 0.2 s later the pause_menu object is
    // gone.
    Assert.Equal(0, Time.timeScale);
    run(0.1f);
    click("continue");
    Assert.Equal(1, Time.timeScale);
    run(0.2f);
    Assert.Null(find("pause_menu"));
    // The old actor is kept so restart and reload_butt can be shown to rebuild the level: a
    // destroyed Unity object compares equal to null while the scene stays level_1.
    GameObject old_actor = find("actor");
    click("pause");
    run(0.1f);
    click("restart");
    run(0.1f);
    Assert.True(old_actor == null);
    Assert.Equal("level_1", scene);
    old_actor = find("actor");
    click("reload_butt");
    run(0.1f);
    Assert.True(old_actor == null);
    Assert.Equal("level_1", scene);
    click("pause");
    run(0.1f);
    click("main_menu");
    run(0.1f);
    Assert.Equal("main_menu", scene);
  }

  [Fact]
  public void the_camera_follows_the_actor_inside_its_bounds() {
    level();
    Transform cam = find("Main Camera").transform;
    // With the actor at (20, 3), the camera ends near (25, 4.5) after 6 s; precision 0 compares
    // whole numbers.
    move("actor", 20, 3);
    run(6);
    Assert.Equal(25, cam.position.x, 0);
    Assert.Equal(4.5f, cam.position.y, 0);
    // Sent far down and left, the camera stops at (0, 0).
    move("actor", -30, -30);
    run(3);
    Assert.Equal(0, cam.position.x);
    Assert.Equal(0, cam.position.y);
  }

  [Fact]
  public void thorns_kill_and_a_falling_thorn_drops_near_the_actor() {
    play();
    // The falling thorn starts unsimulated and wakes once the actor is at (35, 5).
    Assert.False(get<Rigidbody2D>("thorn_falling").simulated);
    move("actor", 35, 5);
    run(0.05f);
    Assert.True(get<Rigidbody2D>("thorn_falling").simulated);
    touch("thorn");
    Assert.False(hero.alive);
  }

  [Fact]
  public void tnt_explodes_pushes_kills_chains_and_cleans_up() {
    play();
    // A second tnt and a loose rock are placed near the first so one blast can push the rock and
    // set off the copy.
    GameObject second = (GameObject)Object.Instantiate(find("tnt"), new Vector3(54, 0, 0), Quaternion.identity);
    var rock = new GameObject("rock");
    rock.AddComponent<Rigidbody2D>();
    rock.AddComponent<BoxCollider2D>();
    rock.transform.position = new Vector3(52, 0, 0);
    hit("tnt", "ground", 10, 0);
    run(0.15f);
    Assert.False(get<SpriteRenderer>("tnt").enabled);
    // The rock is put inside the explose trigger; 0.2 s later it moves right faster than 1.
    touch("explose", "rock");
    run(0.2f);
    Assert.True(rock.GetComponent<Rigidbody2D>().velocity.x > 1);
    // The copy and then the actor enter the death zone, which kills the actor; the copy explodes
    // 0.3 s later and the original tnt is gone after 3 s.
    touch("death_zone", "tnt(Clone)");
    touch("death_zone");
    Assert.False(hero.alive);
    run(0.3f);
    Assert.True(second.transform.Find("explose").gameObject.activeSelf);
    run(3);
    Assert.True(find("tnt") == null);
  }

  [Fact]
  public void the_gun_fires_at_the_actor_and_its_bullets_burst_or_expire() {
    play();
    // With the actor at (85, 8) inside the gun trigger, a bullet flying upward exists after 2.2 s.
    move("actor", 85, 8);
    touch("gun");
    run(2.2f);
    GameObject shot = find("bullet(Clone)");
    Assert.True(shot.GetComponent<Rigidbody2D>().velocity.y > 0);
    // A bullet hitting ground at speed 60 is destroyed and leaves a particle burst, itself gone 2
    // s later.
    hit("bullet(Clone)", "ground", 0, 60);
    Assert.True(shot == null);
    GameObject burst = find("bullet_particle(Clone)");
    Assert.NotNull(burst);
    run(2);
    Assert.True(burst == null);
    GameObject next = find("bullet(Clone)");
    // After the actor leaves the gun trigger, the remaining bullet expires within 10.5 s without
    // hitting anything.
    touch("gun", "actor", "OnTriggerExit2D");
    run(10.5f);
    Assert.True(next == null);
  }

  [Fact]
  public void springs_throw_the_actor_up_and_teleports_move_bodies() {
    play();
    // The spring zeroes vertical speed at once, pushes upward 0.1 s later, and then its collider
    // turns solid and its animation plays.
    body.velocity = new Vector2(5, -3);
    touch("spring");
    Assert.Equal(0, body.velocity.y);
    run(0.1f);
    Assert.True(body.velocity.y > 0);
    run(0.3f);
    Assert.False(get<BoxCollider2D>("spring").isTrigger);
    Assert.True(get<Animation>("spring").isPlaying);
    // The teleport slows time to 0.5, moves the actor to (80, 3, 0) after 0.7 s and shows the exit
    // sprite; a second later time is back at 1.
    touch("teleport");
    Assert.Equal(0.5f, Time.timeScale);
    run(0.7f);
    Assert.Equal(new Vector3(80, 3, 0), find("actor").transform.position);
    Assert.True(get<SpriteRenderer>("teleport_exit").enabled);
    run(1);
    Assert.Equal(1, Time.timeScale);
    menu();
    // The menu teleport sends the runner from x 20 to (-10, 1), keeping its y.
    move("runner", 20, 1);
    touch("teleport_main_menu", "runner");
    Assert.Equal(new Vector3(-10, 1, 0), find("runner").transform.position);
  }

  [Fact]
  public void gravity_objects_pull_change_gravity_drop_and_break() {
    play();
    // collapsar pulls the actor upward; no_gravity flips gravityScale to -1 and exiting sets it
    // back to 1.
    touch("collapsar");
    run(0.1f);
    Assert.True(body.velocity.y > 0);
    touch("no_gravity");
    Assert.Equal(-1, body.gravityScale);
    touch("no_gravity", "actor", "OnTriggerExit2D");
    Assert.Equal(1, body.gravityScale);
    // A hit on the falling floor raises its mass to 20 and makes its collider solid; falling_RB
    // gives rock_1 gravity 1; touching the rope sets breakForce 0 and disables the rope collider.
    hit("falling_floor", "actor", 0, 5);
    Assert.Equal(20, get<Rigidbody2D>("falling_floor").mass);
    Assert.False(get<BoxCollider2D>("falling_floor").isTrigger);
    Assert.Equal(0, get<Rigidbody2D>("rock_1").gravityScale);
    touch("falling_RB");
    Assert.Equal(1, get<Rigidbody2D>("rock_1").gravityScale);
    touch("rope");
    Assert.Equal(0, get<HingeJoint2D>("rope_end").breakForce);
    Assert.False(get<CircleCollider2D>("rope").enabled);
  }

  [Fact]
  public void the_hint_slows_time_until_x_25_and_steps_sound() {
    play();
    // demo slows time to 0.7 and shows the hint; once the actor passes x 25 (here 26), hint and
    // demo are removed and time returns to 1.
    touch("demo");
    Assert.Equal(0.7f, Time.timeScale);
    Assert.True(find("hint").activeSelf);
    move("actor", 26, 0);
    run(0.05f);
    Assert.Equal(1, Time.timeScale);
    Assert.Null(find("hint"));
    Assert.Null(find("demo"));
    touch("step_trig");
    Assert.True(get<AudioSource>("step_trig").isPlaying);
    // In a new level, demo is touched by ground instead of the actor and is still removed.
    play();
    touch("demo", "ground");
    Assert.Null(find("demo"));
  }
}
