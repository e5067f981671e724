/*
 * Highlights one player's mission effect, made of a shared glass image and one image per player
 * slot, after first hiding all of them.
 */
using UnityEngine;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;

class CMissionPlayerEffect : MonoBehaviour
{
	private GameObject img_glass;
	private List<GameObject> player_effect;

	void Awake()
	{
		img_glass = CGameUtility.find_in(gameObject, "img_glass");
		player_effect = new List<GameObject>();

		for(int i = 0; i < CPlayerManager.MAX_PLAYER; ++ i)
		{
			// Child names are one-based and two digits wide, so index 0 maps to "img_player_01"
			// and each list position equals a player index.
			player_effect.Add(CGameUtility.find_in(gameObject, string.Format("img_player_{0:D2}", i + 1)));
		}
	}

	public void hide_all()
	{
		NGUITools.SetActive(img_glass, false);
		player_effect.ForEach((obj)=>{
			NGUITools.SetActive(obj, false);
		});
	}

	public void play(byte player_index)
	{
		hide_all();
		NGUITools.SetActive(img_glass, true);
		NGUITools.SetActive(player_effect[player_index], true);
	}
}
