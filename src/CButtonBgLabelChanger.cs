/*
 * Switches a button's background and its text sprite together by adding two CButtonBgChanger
 * components to this object, one bound to child bg01 and one to child text_01. initialize must
 * come before turn_on or turn_off.
 */
using UnityEngine;

public class CButtonBgLabelChanger : MonoBehaviour 
{
	CButtonBgChanger bg_changer;
	CButtonBgChanger text_changer;

	public void initialize(string bg_1, string bg_2, string text_1, string text_2)
	{
		this.bg_changer = this.gameObject.AddComponent<CButtonBgChanger>();
		this.bg_changer.initialize("bg01", bg_1, bg_2);

		this.text_changer = this.gameObject.AddComponent<CButtonBgChanger>();
		this.text_changer.initialize("text_01", text_1, text_2);
	}

	public void turn_on()
	{
		this.bg_changer.turn_on();
		this.text_changer.turn_on();
		// Only the text sprite is resized to its native pixel size after each switch; the
		// background keeps its size.
		this.text_changer.make_pixelperfect();
	}
	
	public void turn_off()
	{
		this.bg_changer.turn_off();
		this.text_changer.turn_off();
		this.text_changer.make_pixelperfect();
	}

}
