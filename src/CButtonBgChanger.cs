/*
 * Swaps the sprite of one child UISprite between a selected and a deselected name so a button can
 * look on or off. initialize must run before turn_on, turn_off or make_pixelperfect, since they
 * all use the bg it looks up.
 */
using UnityEngine;
// NGUI 관련 부분
public class CButtonBgChanger : MonoBehaviour 
{
	UISprite bg;
	string selected_sprite_name;
	string deselected_sprite_name;

	/// <summary>
	/// Binds to the child named bg01; the overload below takes the child's name instead.
	/// </summary>
	public void initialize(string selected_sprite_name, string deselected_sprite_name)
	{
		bg = CGameUtility.find_in(this.gameObject, "bg01").GetComponent<UISprite>();
		this.selected_sprite_name = selected_sprite_name;
		this.deselected_sprite_name = deselected_sprite_name;
	}

	public void initialize(string obj_name, string selected_sprite_name, string deselected_sprite_name)
	{
		bg = CGameUtility.find_in(this.gameObject, obj_name).GetComponent<UISprite>();
		this.selected_sprite_name = selected_sprite_name;
		this.deselected_sprite_name = deselected_sprite_name;
	}
	
	public void turn_on()
	{
		bg.spriteName = selected_sprite_name;
	}
	
	public void turn_off()
	{
		bg.spriteName = deselected_sprite_name;
	}
	
	public void make_pixelperfect()
	{
		bg.MakePixelPerfect();
	}
}
