/*
 * Shows each player's mission progress as "current/goal" beside a team icon, with one row per
 * player slot. A refresh reports whether that player's count rose since the previous refresh, so
 * the caller can trigger an effect. initialize clears the remembered counts.
 */
using UnityEngine;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;
using NetData;

class CMissionPlayerObject
{
	private GameObject team_icon;
	private UILabel times_ui;
	/// <summary>
	/// Holds the count shown last time; each refresh compares against it to detect an increase.
	/// </summary>
	private byte prev_current_times;

	public CMissionPlayerObject(GameObject team_icon, UILabel times_ui)
	{
		this.team_icon = team_icon;
		this.times_ui = times_ui;
		this.prev_current_times = 0;
	}

	public void initialize()
	{
		prev_current_times = 0;
	}

	public void set_visible(bool flag)
	{
		NGUITools.SetActive(team_icon, flag);
		NGUITools.SetActive(times_ui.gameObject, flag);
	}

	public bool refresh(byte current_times, byte goal)
	{
		times_ui.text = string.Format("{0}/{1}", current_times, goal);

		// Only a strict increase returns true. An equal or lower count, such as 2 after 3, just
		// replaces the stored value.
		if(prev_current_times < current_times)
		{
			prev_current_times = current_times;
			return true;
		}

		prev_current_times = current_times;
		return false;
	}
}

class CMissionPlayers : MonoBehaviour
{
	private List<CMissionPlayerObject> players_ui;

	void Awake()
	{
		players_ui = new List<CMissionPlayerObject>();
		for(byte i = 0; i < CPlayerManager.MAX_PLAYER; ++ i)
		{
			GameObject player_color = CGameUtility.find_in(gameObject, string.Format("player_{0:D2}_color", i + 1));
			UILabel player_num = CGameUtility.find_in(gameObject, string.Format("player_{0:D2}_num", i + 1)).GetComponent<UILabel>();
			players_ui.Add(new CMissionPlayerObject(player_color, player_num));

			// Every row starts as "0/0". The stored count is already 0, so this returns false.
			refresh(i, 0, 0);
		}
	}

	public void initialize()
	{
		players_ui.ForEach((obj)=>{ obj.initialize(); });
	}

	public bool refresh(byte player_index, byte current_times, byte goal)
	{
		return players_ui[player_index].refresh(current_times, goal);
	}

	public void set_visible(byte player_index, bool flag)
	{
		players_ui[player_index].set_visible(flag);
	}
}
