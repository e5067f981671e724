/*
 * Shows a skill's name, cooldown and description in NGUI labels found under this object, plus an
 * icon through a CSkillIconUI it adds to itself. Awake must run before any refresh, because it
 * looks up the labels and creates the icon component. Labels that are not found stay null and are
 * skipped. A null skill blanks the labels, hides the cooldown text and shows the no-skill object;
 * a real skill does the reverse.
 */
using UnityEngine;

public class CCharacterSkillInfoUI : MonoBehaviour
{
	UILabel skill_title;
	CSkillIconUI skill_icon;	
	UILabel skill_cooltime;
	UILabel skill_detail_text;
    GameObject cooltime_text_ui;
    GameObject no_skill;
	
	void Awake()
    {
        // The title label is looked up under "skill_detail", and the detail-text label under
        // "skill_detail01".
        GameObject obj = CGameUtility.find_in(gameObject, "skill_detail");
		if( obj != null ) {
			skill_title = obj.GetComponent<UILabel>();
		}

        obj = CGameUtility.find_in(gameObject, "skill_time");
        if( obj != null ) {
			skill_cooltime = obj.GetComponent<UILabel>();
		}
		
		obj = CGameUtility.find_in(gameObject, "skill_detail01");
		if( obj != null ) {
			skill_detail_text = obj.GetComponent<UILabel>();
		}
		
		// The icon component is added here rather than looked up, so the refresh overloads call
		// skill_icon without a null check.
		skill_icon = gameObject.AddComponent<CSkillIconUI>();

        cooltime_text_ui = CGameUtility.find_in(gameObject, "txt");
        no_skill = CGameUtility.find_in(gameObject, "skill_close");
    }

    /// <summary>
    /// Sets only the title and detail text; the cooldown, icon and no-skill object keep their
    /// current state.
    /// </summary>
    public void refresh(string title, string text)
    {	
    	if( skill_title != null ) {
    		skill_title.text = title;
    	}
    	
    	if( skill_detail_text != null ) {	
			skill_detail_text.text = text;
		}
    }
    
    /// <summary>
    /// Fills the text through the two-argument overload, which already refreshes the icon with the
    /// skill alone, then refreshes the icon again with the player.
    /// </summary>
    public void refresh(MarbleGameServer.ReferenceData.RefSkill refskill, bool use_short_desc, CPlayer player)
    {
        refresh(refskill, use_short_desc);
        skill_icon.refresh(refskill, player);
    }
    
    public void refresh(MarbleGameServer.ReferenceData.RefSkill refskill, bool use_short_desc)
    {
    	if( refskill == null ) {
    		if( skill_title != null ) {
    			skill_title.text = string.Empty;
    		}
			if( skill_cooltime != null ) {
				skill_cooltime.text = string.Empty;
			}
    		if( skill_detail_text != null ) {
    			skill_detail_text.text = string.Empty;
    		}
    		// The icon is refreshed with the null skill as well.
    		skill_icon.refresh(refskill);
            NGUITools.SetActive(cooltime_text_ui, false);

            if (no_skill != null )
            {
                NGUITools.SetActive(no_skill, true);
            }
    		return;
    	}

    	if( skill_title != null ) {
    		skill_title.text = refskill.skill_name;
    	}	
    	
    	if( skill_cooltime != null ) {
			// The cooldown is written as a plain number with no unit: a cooltime of 5 shows "5".
			skill_cooltime.text = refskill.cooltime.ToString();
		}
		
    	if( skill_detail_text != null ) {
    		// use_short_desc selects short_desc, otherwise the full desc is shown.
    		if( use_short_desc ) {
				skill_detail_text.text = refskill.short_desc;
			} else {
				skill_detail_text.text = refskill.desc;
			}
    	}

        if (no_skill != null)
        {
            NGUITools.SetActive(no_skill, false);
        }  
      
		skill_icon.refresh(refskill);
        NGUITools.SetActive(cooltime_text_ui, true);
    }   
}
