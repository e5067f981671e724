/*
 * Sets the mission mark sprite from the reference mission's icon resource and resizes it to the
 * sprite's pixel size.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

class CMissionIcon : MonoBehaviour
{
	UISprite mission_icon_ui;

	void Awake()
	{
		mission_icon_ui = CGameUtility.find_in(gameObject, "img_mission").GetComponent<UISprite>();
	}

	public void refresh(RefMission refmission)
	{
		mission_icon_ui.spriteName = refmission.mark_icon_resource;
		mission_icon_ui.MakePixelPerfect();
	}
}
