/*
 * Runs a shop where money buys three buffs. Counts are loaded through buff_save_load at Start,
 * changed in memory, and saved only when the shop is closed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class shop : MonoBehaviour {

	buff_save_load buff_save_scr;
	
	public Dictionary<string, int> buff_dict;
	public Text[] count;
	public int[] cost;

	// Use this for initialization
	void Start () {

		buff_save_scr = GetComponent<buff_save_load>();

		buff_dict = buff_save_scr.load(buff_dict);

		refresh();
	}
	
	void OnGUI()
	{

	}

	public void refresh ()
	{
		// The dictionary must hold the keys money, buff_1, buff_2 and buff_3, or the lookup
		// throws.
		count[0].text = buff_dict["money"].ToString();

		count[1].text = buff_dict["buff_1"].ToString();
		count[2].text = buff_dict["buff_2"].ToString();
		count[3].text = buff_dict["buff_3"].ToString();

	}

	/// <summary>
	/// The index i both picks cost[i] and names the key buff_ plus i, so the useful values are 1
	/// through 3.
	/// </summary>
	public void buy_buff (int i)
	{
		if (buff_dict["money"] >= cost[i]) 
		{
		buff_dict["money"] -= cost[i];
		buff_dict["buff_" + i]++;
		GetComponent<AudioSource>().Play();
		
		refresh ();
		}
	}

	public void close_shop ()
	{
		gameObject.SetActive (false);
		// Purchases are written to storage only here.
		buff_save_scr.save(buff_dict);
	}

}
