/*
 * Caches the level slider in Awake; refresh finds the level record for the user's account
 * experience and sets the slider from it.
 */
using UnityEngine;

using MarbleGameServer.ReferenceData;

public class CAccountLevelUI : MonoBehaviour {
	private UISlider slider;

	void Awake()
	{
		slider = CGameUtility.find_in(gameObject, "user_lv_slider").GetComponent<UISlider>();
	}

	public void refresh(CUser user)
	{
		RefLevel reflevel = RefLevel.find_level(user.account_exp);
		slider.sliderValue = reflevel.calc_current_exp_gage(user.account_exp);
	}
}
