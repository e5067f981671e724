/*
 * Fills the mission text label and the reward label, passing the reward through the comma
 * conversion helper. Both labels are looked up once in Awake.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

class CMissionText : MonoBehaviour
{
	UILabel mission_ui;
	UILabel reward_ui;

	void Awake()
	{
		mission_ui = CGameUtility.find_in(gameObject, "mission_detail").GetComponent<UILabel>();
		reward_ui = CGameUtility.find_in(gameObject, "mission_detail01").GetComponent<UILabel>();
	}

	public void refresh(RefMission refmission, long reward_money)
	{
		mission_ui.text = refmission.text_mission;
		reward_ui.text = CGameUtility.convert_to_comma(reward_money);
	}
}
