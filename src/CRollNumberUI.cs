/*
 * Shows the dice-roll result popup. Awake finds the number sprite, double marker, skill button and
 * control badge, and attaches the skill UI. show makes the popup visible, picks the number sprite,
 * toggles the double marker, fills the skill button from reference data and chooses the control
 * badge.
 */
using UnityEngine;

public class CRollNumberUI : MonoBehaviour
{
	UISprite	number_ui;
	GameObject	dice_double_ui;

	CDiceSkillUI skill_ui;

	GameObject img_control;
	UISprite	control_type;
	
	void Awake()
	{
		// The sprite sits in an inner child with the same name as its parent, so the lookup is
		// done twice; the same pattern is used for the double and control badges.
		GameObject roll_num = CGameUtility.find_in( gameObject, "roll_num" );
		number_ui			= CGameUtility.find_in( roll_num , "roll_num").GetComponent<UISprite>();
		
		GameObject img_double = CGameUtility.find_in( gameObject, "img_double" );
		dice_double_ui		= CGameUtility.find_in( img_double, "img_double" );

		skill_ui				= CGameUtility.find_in( gameObject, "Button_skill" ).AddComponent<CDiceSkillUI>();

		img_control			= CGameUtility.find_in( gameObject, "img_control" ); 
		control_type		= CGameUtility.find_in( img_control, "img_control").GetComponent<UISprite>(); 
	}
	
	public void show( short number, bool is_double, short refdice_skill_idx, byte is_use_skill, byte normal_control, byte accuracy_control  )
	{
		CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_ROLL_NUM,true);
		
		// The sprite name comes from the number, so a roll of 7 uses "ms_c7"; the atlas needs one
		// sprite per possible value. MakePixelPerfect then resizes the sprite to its native size.
		number_ui.spriteName = string.Format ( "ms_c{0}", number );
		number_ui.MakePixelPerfect();
		NGUITools.SetActive( dice_double_ui, is_double );

		// The flags are bytes, and only the value 1 counts as on.
		if( is_use_skill == 1 )
		{
			NGUITools.SetActive( skill_ui.gameObject, true );
			// refdice_skill_idx is used as an index only when a skill applies.
			MarbleGameServer.ReferenceData.RefDiceSkill refskill = CSingletonMonobehaviour<CGameReferences>.Instance.ref_dice_skills[refdice_skill_idx];
			skill_ui.refresh( refskill, number );
		}
		else
		{
			NGUITools.SetActive( skill_ui.gameObject, false );
		}

		// 조작주사위 표시
		if( normal_control == 1 )
		{
			NGUITools.SetActive( img_control, true );
			control_type.spriteName = "ms_good_back";

			// accuracy_control matters only when normal_control is on; it replaces the sprite
			// before MakePixelPerfect, so the size matches the final sprite.
			if( accuracy_control == 1 )
			{
				control_type.spriteName = "ms_perfect_back";
			}
			control_type.MakePixelPerfect();
		}
		else
		{
			NGUITools.SetActive( img_control, false );
		}
	}
}
