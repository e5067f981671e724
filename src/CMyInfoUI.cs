/*
 * On Awake, finds the name label and profile texture and adds web-image and ranking-slot
 * components; refresh passes its data on to the ranking slot.
 */
using UnityEngine;
using MarbleGameServer.Character;

public class CMyInfoUI : MonoBehaviour
{
	UILabel user_name_ui;
	UITexture profile_texture;
	CWebImage profile_ui;
	CRankingSlot ranking_slot;
	
	void Awake()
	{
		user_name_ui = CGameUtility.find_in(gameObject, "user_name").GetComponent<UILabel>();
		profile_texture = CGameUtility.find_in(gameObject, "user_photo001").GetComponent<UITexture>();

		profile_ui = gameObject.AddComponent<CWebImage>();
		ranking_slot = gameObject.AddComponent<CRankingSlot>();
	}

	public void refresh(CRankingSlotData data)
	{
		ranking_slot.refresh(data);
	}
}
