/*
 * Shows a rewarded ad through Unity Ads and reports the outcome in an on-screen message. Only a
 * fully watched video adds 100 coins to the shop's money and refreshes its display.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class reward_video : MonoBehaviour {
  public shop shop_go;
  public GameObject error_go;
  public Text error_text;

  void Start () {
  }

  //* -------------------------------------------------
  public void ShowRewardedVideo () {
    var options = new ShowOptions { resultCallback = HandleShowResult };
    Advertisement.Show("rewardedVideo", options);
  }

  //* -------------------------------------------------
  void HandleShowResult (ShowResult result) {
    if (result == ShowResult.Finished) {
      // Skipped and failed videos give no reward, and all the messages are fixed English text.
      shop_go.buff_dict["money"] += 100;
      shop_go.refresh();
      error_go.SetActive(true);
      error_text.text = "+100 coins";
    }
    else if (result == ShowResult.Skipped) {
        error_go.SetActive(true);
        error_text.text = "Video was skipped";
    }
    else if (result == ShowResult.Failed) {
        error_go.SetActive(true);
        error_text.text = "Error";
    }
  }
}
