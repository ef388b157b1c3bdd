// The rules, branches and error paths that the jobs rest on, related cases grouped.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static game;

/// <summary>
/// Edge cases and fallbacks behind the jobs, driven through the same helpers.
/// </summary>
public class rules_tests {
  [Fact]
  public void the_record_merge_keeps_the_better_values_and_a_short_old_time_never_blocks() {
    // The stored level_1 record has 3 stars, time 30 and score 500, all better than the new 1 star
    // at 40 s, so each saved field keeps the old value and the coin line reads "0 + 2".
    play(() => save_levels("true,0,0,0", "true,3,30,500"));
    end_lvl end = get<end_lvl>("end_of_lvl");
    end.star_count = 1;
    end._time = 40;
    touch("end_of_lvl");
    Assert.Contains("<level_1 complete=\"true\" star_count=\"3\" time=\"30\" score=\"500\" />", file("SaveData.sav"));
    Assert.Equal("0 + 2", end.money_text.text);
    click("skip");
    run(3);
    Assert.True(end.old_time_.activeSelf);
    Assert.Equal("0:30:00", end.record_time_text.text);
    Assert.True(end.old_score_.activeSelf);
    Assert.Equal("500", end.record_score_text.text);
    // The old record has time 1 but only 1 star and score 100; the new 3-star run at 40 s still
    // saves time 40 and score 375, so a shorter old time does not block the update.
    play(() => save_levels("true,0,0,0", "true,1,1,100"));
    end = get<end_lvl>("end_of_lvl");
    end.star_count = 3;
    end._time = 40;
    touch("end_of_lvl");
    Assert.Contains("<level_1 complete=\"true\" star_count=\"3\" time=\"40\" score=\"375\" />", file("SaveData.sav"));
  }

  [Fact]
  public void save_files_read_back_as_written_and_a_missing_file_reads_as_a_first_run() {
    fresh();
    var levels = new save_load();
    // A level list is written and read back, including a decimal time, to check that every string
    // returns unchanged.
    levels.save(new[] { new List<string> { "true", "0", "0", "0" }, new List<string> { "false", "2", "12.5", "90" } });
    Assert.Equal(new[] { "false", "2", "12.5", "90" }, levels.load(null)[1]);
    var buffs = new buff_save_load();
    save_buffs(7, 1, 2, 3);
    Dictionary<string, int> read = buffs.load(null);
    Assert.Equal(7, read["money"]);
    Assert.Equal(3, read["buff_3"]);
    // With both files deleted, levels load as the single first-run level_0 record and buffs read
    // buff_5 as 0.
    File.Delete(Path.Combine(Application.persistentDataPath, "SaveData.sav"));
    File.Delete(Path.Combine(Application.persistentDataPath, "BuffSave.sav"));
    string log = output(() => {
      Assert.Equal(new[] { "true", "0", "0", "0" }, Assert.Single(levels.load(null)));
      Assert.Equal(0, buffs.load(new Dictionary<string, int>())["buff_5"]);
    });
    // Split length minus one counts the read error message in the log: one per missing file, so 2.
    Assert.Equal(2, log.Split("Ошибка чтения файла!").Length - 1);
  }

  [Fact]
  public void the_shop_refuses_a_buy_that_the_coins_do_not_cover() {
    menu();
    // 40 coins are below the 50 that buff_1 cost in the shop job, so the buy leaves coins at 40
    // and buff_1 at 0 and plays no sound.
    save_buffs(40);
    click("start");
    run(0.1f);
    click("shop_open");
    run(0.1f);
    click("buy_1");
    Assert.Equal("40", get<shop>("shop").count[0].text);
    Assert.Equal("0", get<shop>("shop").count[1].text);
    Assert.False(get<AudioSource>("shop").isPlaying);
  }

  [Fact]
  public void colour_presets_never_repeat_and_wrap_past_4() {
    menu();
    main_menu menu_scr = get<main_menu>("main_menu");
    // Background 3 then main 3 pushes background to 4, so the two never share a preset; main 4
    // then pushes background past the last preset to 0.
    menu_scr.change_color_bg(3);
    menu_scr.change_color_main(3);
    Assert.Equal(4, PlayerPrefs.GetInt("color_bg"));
    Assert.Equal((Color)menu_scr.color_presets[4], scenes.materials[4].color);
    menu_scr.change_color_main(4);
    Assert.Equal(0, PlayerPrefs.GetInt("color_bg"));
    Assert.Equal((Color)menu_scr.color_presets[0], scenes.materials[4].color);
    // Main index 6 lands on preset 1, which matches wrapping over the five presets 0 to 4.
    menu_scr.change_color_main(6);
    Assert.Equal(1, PlayerPrefs.GetInt("color_main"));
    Assert.Equal((Color)menu_scr.color_presets[1], scenes.materials[0].color);
  }

  [Fact]
  public void a_level_button_is_locked_without_a_completed_record_before_it_and_shows_its_own_stars() {
    fresh();
    // level_1 is stored as not complete, so level_2 stays locked with its lock shown, while
    // level_1's button shows its own 1 star: stars[0] blank, stars[1] none.
    save_levels("true,3,0,0", "false,1,40,100");
    boot();
    click("start");
    run(0.1f);
    Assert.True(get<Button>("level_1").interactable);
    Assert.Same(scenes.blank, get<level_button>("level_1").stars[0].GetComponent<Image>().sprite);
    Assert.Null(get<level_button>("level_1").stars[1].GetComponent<Image>().sprite);
    Assert.False(get<Button>("level_2").interactable);
    Assert.True(find("level_2").transform.Find("lock").gameObject.activeSelf);
  }

  [Fact]
  public void a_skipped_or_failed_video_gives_nothing_and_says_so() {
    menu();
    click("start");
    run(0.1f);
    click("shop_open");
    run(0.1f);
    Text message = get<reward_video>("get_coins").error_text;
    // Advertisement.result sets what the next video reports; skipped and failed each show their
    // own message and leave coins at 0.
    Advertisement.result = ShowResult.Skipped;
    click("get_coins");
    Assert.Equal("Video was skipped", message.text);
    Advertisement.result = ShowResult.Failed;
    click("get_coins");
    Assert.Equal("Error", message.text);
    Assert.Equal("0", get<shop>("shop").count[0].text);
  }

  [Fact]
  public void the_pen_drops_short_lines_and_draws_nothing_blocked_or_without_ink() {
    level();
    // Before go nothing is drawn; after go a two-position stroke is too short to keep, and with
    // ink 0 even a full stroke draws nothing.
    draw(640, 700, 760);
    Assert.Null(find("line(Clone)"));
    click("go");
    run(0.1f);
    draw(640, 700);
    Assert.Null(find("line(Clone)"));
    get<lines>("lines").ink = 0;
    draw(640, 700, 760);
    Assert.Null(find("line(Clone)"));
  }

  [Fact]
  public void death_comes_once_from_a_hard_hit_or_a_jolt_but_not_with_buff_3() {
    play();
    // A hit at 10 is survived; lifting the actor and setting velocity 30 kills within one step,
    // and a later hard hit does not count a second death.
    hit("actor", "ground", 0, 10);
    Assert.True(hero.alive);
    move("actor", 0, 10);
    body.velocity = new Vector2(30, 0);
    run(0.02f);
    Assert.False(hero.alive);
    hit("actor", "ground", 0, 20);
    Assert.Equal(1, PlayerPrefs.GetInt("death_count"));
    level(() => save_buffs(0, 0, 0, 1));
    // With buff_3 chosen (toggle index 2), a hit at 50 and the same jolt both leave the actor
    // alive.
    get<buff_start>("buff_start").buffs[2].GetComponent<Toggle>().isOn = true;
    click("go");
    run(0.1f);
    hit("actor", "ground", 0, 50);
    move("actor", 0, 10);
    body.velocity = new Vector2(30, 0);
    run(0.02f);
    Assert.True(hero.alive);
  }

  [Fact]
  public void gravity_zones_restore_the_scale_a_body_had_and_1_for_one_they_never_saw() {
    play();
    var rock = new GameObject("rock");
    // The rock enters at 0.5 and is set to -1; leaving restores 0.5, and a later exit after the
    // scale is changed to 3 sets it to 1.
    rock.AddComponent<Rigidbody2D>().gravityScale = 0.5f;
    rock.AddComponent<BoxCollider2D>();
    touch("no_gravity", "rock");
    Assert.Equal(-1, rock.GetComponent<Rigidbody2D>().gravityScale);
    touch("no_gravity", "rock", "OnTriggerExit2D");
    Assert.Equal(0.5f, rock.GetComponent<Rigidbody2D>().gravityScale);
    rock.GetComponent<Rigidbody2D>().gravityScale = 3;
    touch("no_gravity", "rock", "OnTriggerExit2D");
    Assert.Equal(1, rock.GetComponent<Rigidbody2D>().gravityScale);
  }
}
