// The engine's part that scene files would play: builds each scene and prefab in code, with the
// scripts of src/ on the objects they look up. Art is blank: empty sprites, clips and materials.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class scenes {

  public const int ground_layer = 8;
  public const int player_layer = 9;
  public const int level_count = 2;
  /// <summary>The platform: a touch screen gets lines_android as the active pen, else lines.</summary>
  public static bool touch_screen;
  public static readonly AudioMixer mixer = new AudioMixer();
  public static readonly Sprite blank = new Sprite();
  public static readonly Material[] materials = { new Material(), new Material(), new Material(), new Material(), new Material() };

  //* -------------------------------------------------
  public static void setup() {
    if (SceneManager.sceneCountInBuildSettings > 0) return;
    SceneManager.add_scene("logo", logo);
    for (int n = 1; n <= level_count; n++) SceneManager.add_scene("level_" + n, level);
    SceneManager.add_scene("main_menu", main_menu);
    SceneManager.add_scene("level_select", level_select);
    Resources.register("line", line);
    Resources.register("bullet", bullet);
    Resources.register("bullet_particle", bullet_particle);
    Resources.register("records_line", records_line);
  }

  //* -------------------------------------------------
  static GameObject make(string name, Transform parent = null, bool active = true) {
    GameObject go = new GameObject(name);
    go.transform.parent = parent;
    go.SetActive(active);
    return go;
  }

  static GameObject make(string name, float x, float y) {
    GameObject go = make(name);
    go.transform.position = new Vector3(x, y, 0);
    return go;
  }

  static Image image(string name, Transform parent, bool active = true) {
    GameObject go = make(name, parent, active);
    go.AddComponent<RectTransform>();
    go.AddComponent<CanvasRenderer>();
    return go.AddComponent<Image>();
  }

  static Text text(string name, Transform parent, string value = "") {
    GameObject go = make(name, parent);
    go.AddComponent<RectTransform>();
    go.AddComponent<CanvasRenderer>();
    Text label = go.AddComponent<Text>();
    label.text = value;
    return label;
  }

  static Image fader(Transform parent) {
    Image fade = image("fader", parent);
    fade.color = new Color(0, 0, 0, 1);
    return fade;
  }

  static GameObject button(string name, Transform parent, UnityAction click, string label = null) {
    GameObject go = image(name, parent).gameObject;
    go.AddComponent<Button>().onClick.AddListener(click);
    go.AddComponent<butt_click>();
    if (label != null) text("Text", go.transform, label).gameObject.AddComponent<Translate>();
    return go;
  }

  static GameObject[] star_images(Transform parent) {
    return new[] { image("star_1", parent).gameObject, image("star_2", parent).gameObject, image("star_3", parent).gameObject };
  }

  static AudioSource sound(GameObject go) {
    AudioSource source = go.AddComponent<AudioSource>();
    source.clip = new AudioClip();
    return source;
  }

  static BoxCollider2D box(GameObject go, bool trigger, float w = 1, float h = 1) {
    BoxCollider2D box = go.AddComponent<BoxCollider2D>();
    box.isTrigger = trigger;
    box.size = new Vector2(w, h);
    return box;
  }

  /// <summary>The camera, sound and particles that a pen object draws with.</summary>
  static ParticleSystem pen_parts(GameObject pen) {
    pen.AddComponent<Camera>();
    sound(pen);
    ParticleSystem particle = make("pen_particle", pen.transform).AddComponent<ParticleSystem>();
    particle.playOnAwake = false;
    return particle;
  }

  static GameObject pickup(string name, float x) {
    GameObject go = make(name, x, 1);
    go.AddComponent<SpriteRenderer>();
    box(go, true);
    sound(go);
    return go;
  }

  //* -------------------------------------------------
  public static void logo() {
    GameObject logo = make("logo");
    logo_main main = logo.AddComponent<logo_main>();
    main.fader = image("fader", logo.transform);
    main.logo_image = image("logo_image", logo.transform).gameObject;
    main.bg_music_go = bg_music();
  }

  /// <summary>Inactive until the logo turns it on; kept across scenes from then on.</summary>
  public static GameObject bg_music() {
    GameObject go = make("bg_music", null, false);
    sound(go);
    bg_music music = go.AddComponent<bg_music>();
    music.menu_clip = new AudioClip { name = "menu" };
    music.game_clip = new AudioClip { name = "game" };
    music.masterMixer = mixer;
    bg_music_sec second = go.AddComponent<bg_music_sec>();
    second.main_clip = sound(make("main", go.transform));
    second.fono_clip = sound(make("fono", go.transform));
    second.main_clip_test = new AudioClip();
    sound(make("butt_click", go.transform));
    return go;
  }

  //* -------------------------------------------------
  public static void level() {
    GameObject ground = make("ground", 100, -1);
    ground.tag = "ground";
    ground.layer = ground_layer;
    box(ground, false, 300, 1);

    GameObject ui = make("canvas");
    RectTransform ink_bar = make("ink_bar", ui.transform).AddComponent<RectTransform>();
    ink_bar.sizeDelta = new Vector2(300, 20);

    GameObject cam = make("Main Camera");
    cam.AddComponent<Camera>();
    camera_follow follow = cam.AddComponent<camera_follow>();
    Camera_1 bounds = cam.AddComponent<Camera_1>();
    bounds.min_x = 0;
    bounds.max_x = 200;
    bounds.max_y = 20;
    GameObject pen = make("lines", cam.transform, !touch_screen);
    GameObject touch_pen = make("lines_android", cam.transform, touch_screen);
    lines mouse_lines = pen.AddComponent<lines>();
    lines_android touch_lines = touch_pen.AddComponent<lines_android>();
    mouse_lines.particle = pen_parts(pen);
    touch_lines.particle = pen_parts(touch_pen);
    mouse_lines.ink_bar = touch_lines.ink_bar = ink_bar;
    mouse_lines.what_is_coll = touch_lines.what_is_coll = 1 << ground_layer;

    GameObject pause = image("pause_menu", ui.transform, false).gameObject;
    pause_menu pause_scr = pause.AddComponent<pause_menu>();
    button("continue", pause.transform, pause_scr.continue_game, "Continue");
    button("restart", pause.transform, pause_scr.reload, "Restart");
    button("main_menu", pause.transform, pause_scr.exit_game, "Main menu");
    button("pause", ui.transform, () => { pause.SetActive(true); pause_scr.pause_game(); });
    GameObject gameover = image("gameover", ui.transform, false).gameObject;
    pause_menu gameover_scr = gameover.AddComponent<pause_menu>();
    button("restart", gameover.transform, gameover_scr.reload, "Restart");
    button("main_menu", gameover.transform, gameover_scr.exit_game, "Main menu");
    GameObject reload = button("reload_butt", ui.transform, () => { });
    reload.GetComponent<Button>().onClick.AddListener(reload.AddComponent<reload_butt>().reload);

    GameObject actor_go = make("actor", 0, 0);
    actor_go.tag = "Player";
    actor_go.layer = player_layer;
    actor_go.AddComponent<Rigidbody2D>().freezeRotation = true;
    box(actor_go, false, 0.5f, 1.4f);
    actor actor_scr = actor_go.AddComponent<actor>();
    actor_go.AddComponent<save_load>();
    GameObject anim = make("actor_anim", actor_go.transform);
    anim.AddComponent<Animation>().Play("stay");
    anim.AddComponent<actor_anim>();
    actor_scr.lineRen = pen;
    actor_scr.lineRenAndroid = touch_pen;
    actor_scr.whatIsGround = 1 << ground_layer;
    actor_scr.gameover = gameover;
    actor_scr.footAndHands = new GameObject[9];
    for (int i = 0; i < 9; i++) {
      actor_scr.footAndHands[i] = make("limb_" + i, actor_go.transform);
      actor_scr.footAndHands[i].tag = "Player_part";
      actor_scr.footAndHands[i].AddComponent<Rigidbody2D>().simulated = false;
    }
    follow.actor = actor_go;

    GameObject buffs = make("buff_start", ui.transform);
    buff_start start = buffs.AddComponent<buff_start>();
    buffs.AddComponent<buff_save_load>();
    start.buffs = new List<GameObject>();
    for (int i = 1; i <= 3; i++) {
      GameObject toggle = make("buff_" + i, buffs.transform);
      toggle.AddComponent<Toggle>().interactable = false;
      text("Text", make("count", toggle.transform).transform, "0");
      start.buffs.Add(toggle);
    }
    button("go", buffs.transform, start.go_);

    level_end(ui);
    level_objects();
  }

  static void level_end(GameObject ui) {
    GameObject end = make("end_of_lvl", 150, 0);
    box(end, true, 1, 10);
    end_lvl end_scr = end.AddComponent<end_lvl>();
    Transform menu = image("end_menu", end.transform, false).transform;
    end_scr.end_menu = menu.gameObject;
    end_scr.stars = star_images(menu);
    end_scr.filled_star = blank;
    end_scr.time_text = text("time", menu).gameObject;
    end_scr.time_text.SetActive(false);
    end_scr.record_time_text = text("record_time", menu);
    end_scr.record_score_text = text("record_score", menu);
    end_scr.new_record = make("new_record", menu, false);
    end_scr.new_record_score = make("new_record_score", menu, false);
    end_scr.old_time_ = make("old_time", menu, false);
    end_scr.old_score_ = make("old_score", menu, false);
    end_scr.score_result = text("score", menu);
    end_scr.score_result.enabled = false;
    end_scr.money_text = text("money", menu);
    end_scr.panel = make("panel", menu);
    end_scr.coins_result = make("coins_result", menu, false);
    end_scr.coin_sound = sound(end);
    end_scr.time_sound = sound(end);
    end_scr.star_sound = sound(end);
    end_scr.real_time = text("real_time", ui.transform);
    end_scr.fader = fader(ui.transform);
    end_scr.points_k = 200;
    end_scr._time_rec = 60;
    button("next", menu, end_scr.next_lvl, "Next level");
    button("restart", menu, end_scr.restart, "Restart");
    button("main_menu", menu, end_scr.exit_game, "Main menu");
    button("skip", menu, end_scr.finish_anim);
  }

  static void level_objects() {
    GameObject hint = make("demo", 3, 0);
    box(hint, true);
    hint.AddComponent<demo>().demo_go = image("hint", null, false).gameObject;
    GameObject step = make("step_trig", 5, 0);
    box(step, true);
    sound(step);
    step.AddComponent<step_trig>();

    GameObject star_go = pickup("star", 10);
    star_go.AddComponent<star>().particle_ = make("particle", star_go.transform, false);
    GameObject ink_go = pickup("ink", 15);
    ink_go.AddComponent<ink>().particle_ = make("particle", ink_go.transform, false);

    GameObject thorn_go = make("thorn", 30, 0);
    thorn_go.tag = "thorn";
    box(thorn_go, true);
    thorn_go.AddComponent<thorn>();
    GameObject falling = make("thorn_falling", 40, 5);
    falling.tag = "thorn";
    falling.AddComponent<Rigidbody2D>().simulated = false;
    falling.AddComponent<thorn_falling>();

    GameObject tnt = make("tnt", 50, 0);
    tnt.tag = "explosive";
    tnt.AddComponent<SpriteRenderer>();
    box(tnt, false);
    tnt_main tnt_scr = tnt.AddComponent<tnt_main>();
    tnt_scr.crit_velocity = 5;
    tnt_scr.explose_coll = make("explose", tnt.transform, false);
    tnt_scr.explose_coll.AddComponent<CircleCollider2D>().radius = 3;
    sound(tnt_scr.explose_coll);
    tnt_explose explose = tnt_scr.explose_coll.AddComponent<tnt_explose>();
    explose.time_explose = 1;
    explose.power = 10;
    tnt_scr.death_zone = explose.death_zone_ = make("death_zone", tnt.transform);
    tnt_scr.death_zone.tag = "death_zone";
    tnt_scr.death_zone.AddComponent<CircleCollider2D>().enabled = false;
    tnt_scr.death_zone.AddComponent<tnt_death_zone>();

    GameObject spring_go = make("spring", 60, 0);
    box(spring_go, true);
    sound(spring_go);
    spring spring_scr = spring_go.AddComponent<spring>();
    spring_scr.anim_spring = spring_go.AddComponent<Animation>();
    spring_scr.power = 50;

    GameObject exit = make("teleport_exit", 80, 3);
    GameObject tele = make("teleport", 70, 0);
    box(tele, true);
    sound(tele);
    teleport tele_scr = tele.AddComponent<teleport>();
    tele_scr.target_pos = new Vector2(80, 3);
    tele_scr.sec_teleport = exit.AddComponent<SpriteRenderer>();
    tele_scr.sec_teleport.enabled = false;

    GameObject gun_go = make("gun", 85, 3);
    box(gun_go, true, 20, 20);
    sound(gun_go);
    make("body", gun_go.transform);
    gun_go.AddComponent<gun>().what_is = 1 << player_layer;

    GameObject hole = make("collapsar", 90, 5);
    hole.AddComponent<CircleCollider2D>().isTrigger = true;
    hole.AddComponent<collapsar>();
    GameObject zone = make("no_gravity", 95, 0);
    box(zone, true, 4, 4);
    zone.AddComponent<no_gravity>().gravity_scale = -1;
    GameObject floor = make("falling_floor", 105, 0);
    floor.AddComponent<SpriteRenderer>();
    box(floor, true, 3, 0.5f);
    floor.AddComponent<falling_floor>();
    GameObject falling_rb = make("falling_RB", 110, 0);
    box(falling_rb, true);
    falling_rb.AddComponent<falling_RB>();
    make("rock_1", falling_rb.transform).AddComponent<Rigidbody2D>();
    make("rock_2", falling_rb.transform).AddComponent<Rigidbody2D>();
    GameObject rope_go = make("rope", 115, 0);
    rope_go.AddComponent<CircleCollider2D>().isTrigger = true;
    rope_go.AddComponent<rope>().RB_ = make("rope_end", rope_go.transform);
    rope_go.GetComponent<rope>().RB_.AddComponent<HingeJoint2D>();
  }

  //* -------------------------------------------------
  public static void main_menu() {
    GameObject ui = make("canvas");
    GameObject menu_go = make("main_menu", ui.transform);
    main_menu menu = menu_go.AddComponent<main_menu>();
    menu_go.AddComponent<save_load>();
    GameObject settings = make("settings", ui.transform, false);
    menu.masterMixer = mixer;
    menu.settings = settings;
    menu.music_butt = button("music", settings.transform, menu.on_music_butt_down, "Music");
    menu.sfx_butt = button("sfx", settings.transform, menu.on_sfx_butt_down, "Sounds");
    menu.slider_music = make("slider_music", settings.transform).AddComponent<Slider>();
    menu.slider_sfx = make("slider_sfx", settings.transform).AddComponent<Slider>();
    menu.slider_music.onValueChanged.AddListener(value => menu.loud());
    menu.slider_sfx.onValueChanged.AddListener(value => menu.loud());
    menu.sound_on = new Sprite();
    menu.sound_off = new Sprite();
    menu.fader = fader(ui.transform);
    menu.time_result_text_1 = text("time_1", ui.transform);
    menu.time_result_text_2 = text("time_2", ui.transform);
    menu.time_result_text_3 = text("time_3", ui.transform);
    menu.test_mat_1 = materials[0];
    menu.test_mat_2 = materials[1];
    menu.test_mat_3 = materials[2];
    menu.test_mat_4 = materials[3];
    menu.test_mat_bg = materials[4];
    menu.color_presets = new[] { new Color32(230, 230, 230, 255), new Color32(40, 40, 40, 255),
      new Color32(200, 60, 60, 255), new Color32(60, 160, 80, 255), new Color32(60, 90, 200, 255) };
    for (int i = 0; i < 5; i++) {
      int preset = i;
      button("color_main_" + i, settings.transform, () => menu.change_color_main(preset));
      button("color_bg_" + i, settings.transform, () => menu.change_color_bg(preset));
    }
    button("delete", settings.transform, menu.delete_data, "Yes");
    button("back", settings.transform, () => { menu.save_set(); settings.SetActive(false); }, "Back");
    button("settings", ui.transform, () => settings.SetActive(true), "Settings");
    button("start", ui.transform, menu.start, "Start");
    button("exit", ui.transform, menu.exit, "Exit");

    GameObject panel = make("records", ui.transform, false);
    records records_scr = panel.AddComponent<records>();
    records_scr.parent_ = make("content", panel.transform).AddComponent<RectTransform>();
    records_scr.canvas = menu_go;
    records_scr.count = text("count", panel.transform);
    button("records", ui.transform, () => panel.SetActive(true), "Records");

    social social_scr = make("social", ui.transform).AddComponent<social>();
    button("share_vk", ui.transform, social_scr.share_vk);
    button("share_tw", ui.transform, social_scr.share_tw);
    button("join_vk", ui.transform, social_scr.join_vk);
    button("join_fb", ui.transform, social_scr.join_fb);
    button("join_tw", ui.transform, social_scr.join_tw, "Join Us!");
    button("share_butt", ui.transform, make("share", ui.transform).AddComponent<share>().share_);

    GameObject runner = make("runner", 0, 0);
    runner.tag = "Player";
    runner.AddComponent<Rigidbody2D>();
    box(runner, false);
    GameObject wrap = make("teleport_main_menu", 20, 0);
    box(wrap, true, 1, 10);
    wrap.AddComponent<teleport_main_menu>().target_pos = new Vector2(-10, 0);
  }

  //* -------------------------------------------------
  public static void level_select() {
    GameObject ui = make("level_select");
    select_lvl select = ui.AddComponent<select_lvl>();
    ui.AddComponent<save_load>();
    select.level_count = level_count;
    select.fader = fader(ui.transform);
    text("title", ui.transform, "Select level").gameObject.AddComponent<Translate>();
    for (int n = 1; n <= level_count; n++) {
      int level = n;
      GameObject go = button("level_" + n, ui.transform, () => select.load_lvl(level));
      go.GetComponent<Button>().interactable = false;
      level_button lvl = go.AddComponent<level_button>();
      lvl.count = n;
      lvl.canvas = ui;
      lvl.filled_star = blank;
      lvl.inactive = image("lock", go.transform).gameObject;
      lvl.stars = star_images(go.transform);
    }
    button("back", ui.transform, select.back, "Back");

    GameObject shop_go = make("shop", ui.transform, false);
    shop shop_scr = shop_go.AddComponent<shop>();
    shop_go.AddComponent<buff_save_load>();
    sound(shop_go);
    shop_scr.count = new[] { text("money", shop_go.transform), text("buff_1", shop_go.transform),
      text("buff_2", shop_go.transform), text("buff_3", shop_go.transform) };
    shop_scr.cost = new[] { 0, 50, 100, 150 };
    for (int i = 1; i <= 3; i++) {
      int buff = i;
      button("buy_" + i, shop_go.transform, () => shop_scr.buy_buff(buff), "Buy");
    }
    button("close", shop_go.transform, shop_scr.close_shop, "Back");
    GameObject reward = button("get_coins", shop_go.transform, () => { }, "Get coins");
    reward_video video = reward.AddComponent<reward_video>();
    reward.GetComponent<Button>().onClick.AddListener(video.ShowRewardedVideo);
    video.shop_go = shop_scr;
    video.error_go = make("message", shop_go.transform, false);
    video.error_text = text("Text", video.error_go.transform);
    button("shop_open", ui.transform, () => shop_go.SetActive(true), "Shop");
  }

  //* -------------------------------------------------
  static GameObject line() {
    GameObject go = make("line");
    go.AddComponent<LineRenderer>();
    go.AddComponent<EdgeCollider2D>();
    go.AddComponent<line_pref>();
    return go;
  }

  static GameObject bullet() {
    GameObject go = make("bullet");
    go.AddComponent<Rigidbody2D>();
    go.AddComponent<CircleCollider2D>();
    sound(go);
    go.AddComponent<bullet>();
    return go;
  }

  static GameObject bullet_particle() {
    GameObject go = make("bullet_particle");
    ParticleSystem particle = go.AddComponent<ParticleSystem>();
    particle.loop = false;
    particle.duration = 1;
    go.AddComponent<bullet_particle>();
    return go;
  }

  static GameObject records_line() {
    GameObject go = make("records_line");
    go.AddComponent<RectTransform>();
    record_line line_scr = go.AddComponent<record_line>();
    line_scr.no_lvl = text("no_lvl", go.transform);
    line_scr.stars = new[] { image("star_1", go.transform), image("star_2", go.transform), image("star_3", go.transform) };
    line_scr.time_text = text("time", go.transform);
    line_scr.score_text = text("score", go.transform);
    line_scr.star_filled = blank;
    return go;
  }
}
