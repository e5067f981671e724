/*
 * Shows a made jewel's options and background sprite, resizing the background to the new sprite on
 * each refresh. Button_cancel brings back the make-jewel screen and then leaves this result
 * screen.
 */
using MarbleGameServer.Dice;
using UnityEngine;

public class CMakeJewelResultJewelInfoUI : MonoBehaviour
{
	CJewelOptionUI option_ui;
	UISprite jewel_bg;

	void Awake()
	{
		CGameUtility.add_button_event(CGameUtility.find_in(this.gameObject, "Button_cancel"), this.gameObject, "on_close");
		this.option_ui = CGameUtility.find_in(this.gameObject, "jewel_option").AddComponent<CJewelOptionUI>();

		GameObject jewel_icon = CGameUtility.find_in(this.gameObject, "jewel_01");
		this.jewel_bg = CGameUtility.find_in(jewel_icon, "jewel_bg").GetComponent<UISprite>();
	}
	
	public void refresh(CJewel jewel)
	{
		this.option_ui.refresh(jewel);
		this.jewel_bg.spriteName = jewel.refjewel.bg_resource;
		this.jewel_bg.MakePixelPerfect();
	}

	void on_close()
	{
		CMakeJewelUI.enter();
		CMakeJewelResultUI.exit();
	}
}
