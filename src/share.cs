/*
 * Builds a share link from the store link, title, description and image address, then opens it
 * with Application.OpenURL.
 */
using UnityEngine;

public class share : MonoBehaviour {

	private string ApplicationLink = "https://play.google.com/store/apps/";
	private string Title = "Paranoia Fox | Лисичка Паранойя";
	private string Description = "Помоги Лисичке Паранойе не попасть под чары грибов и странной воды, и собери как можно больше яблок!";
	public string ImageUrl="http://images.example/1234/ico.png";

	public void share_ () {

		Application.OpenURL ("http://m.vk.com/share.php?url="+ApplicationLink+"&title="+Title+"&description="+Description+"&image="+ImageUrl);
	}
}
