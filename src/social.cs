/*
 * Opens VK and Twitter share pages that point to this app's Google Play page, and opens three
 * fixed community pages.
 */
using UnityEngine;

public class social : MonoBehaviour {

  string ApplicationLink;
  const string Address = "http://twitter.com/intent/tweet";
  /// <summary>
  /// The title is already URL-encoded, with %26 standing for the ampersand, because share_vk
  /// appends these values without escaping them.
  /// </summary>
  string Title = "Draw %26 Run";
  string Description = "Помоги главному герою преодолеть препятствия. Рисуй и беги!";
  string ImageUrl = "https://images.example/share_image.png";

  //* -------------------------------------------------
  void Start () {
    // The link is built from Application.identifier in Start, so the share methods depend on Start
    // having run.
    ApplicationLink = "https://play.google.com/store/apps/details?id=" + Application.identifier;
  }

  //* -------------------------------------------------
  public void share_vk() {
    Application.OpenURL("http://m.vk.com/share.php?url=" + ApplicationLink + "&title=" + Title
    + "&description=" + Description + "&image=" + ImageUrl);
  }

  //* -------------------------------------------------
  public void share_tw() {
    Application.OpenURL("http://twitter.com/intent/tweet?text="
    + WWW.EscapeURL("Draw & Run. " + Description) +
    "&url=" + WWW.EscapeURL(ApplicationLink) +
    "&lang=" + WWW.EscapeURL("ru"));
  }

  //* -------------------------------------------------
  public void join_vk() {
    Application.OpenURL("https://social.example/studio_vk");
  }

  public void join_fb() {
    Application.OpenURL("https://social.example/studio_fb");
  }

  public void join_tw() {
    Application.OpenURL("https://social.example/studio_tw");
  }
}
