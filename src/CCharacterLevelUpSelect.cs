/*
 * First step of character level-up. enter hides the inventory and shows this screen with an empty
 * cover and the character list filtered to exclude max-level characters. Choosing a slot shows
 * that character and the OK button. OK fades out, closes this screen and enters material selection
 * for the chosen character, which other code can also read through get_target_character.
 */
using UnityEngine;
using MarbleGameServer.Character;
using MarbleGameServer.Item;

public class CCharacterLevelUpSelect : MonoBehaviour {
	public CCharacter selected_char	{ get; private set; }

	GameObject cover;
	CCharacterInfoSetUI charinfo_set;
	GameObject completed_button;

	void Awake () {
		cover				 = CGameUtility.find_in(gameObject, "char_info_empty");
		charinfo_set		 = CGameUtility.find_in(gameObject, "char_info").AddComponent<CCharacterInfoSetUI>();
		completed_button	 = CGameUtility.find_in(gameObject, "Button_ok");
        var b				 = completed_button.AddComponent<UIButtonMessage>();
		b.target			 = gameObject;
		b.functionName		 = "on_ok";
	}

	public void refresh () {
		CUIManager.get_uimanager().set_visible(UISTATE.CHARACTER_LEVELUP_SELECT, true);
		// The selection is reset on every entry so a previous target is not carried over.
		selected_char		 = null;
		NGUITools.SetActive(cover, true);
		NGUITools.SetActive(charinfo_set.gameObject, false);
		// OK stays hidden until a character is chosen, so on_ok runs only with selected_char set.
		NGUITools.SetActive(completed_button, false);
		CCharacterListUI.enter();
		CUIManager.get_uimanager().get_object(UISTATE.CHARACTER_LIST).GetComponent<CCharacterListUI>().filter_exclude_max_level();
	}

	public void on_selected_slot (CItem item) {
		NGUITools.SetActive(cover, false);
		NGUITools.SetActive(charinfo_set.gameObject, true);
		NGUITools.SetActive(completed_button, true);
		selected_char	 = CUserManager.Instance.Owner.find_character(item.ItemDBID);
		charinfo_set.refresh(selected_char);
	}

	void on_ok () {
		// Closing, entering the next screen and the server notice all run inside the fade
		// callback, so the switch happens during the fade.
		CUIManager.get_uimanager().begin_fade(delegate {
			exit();
			CCharacterLevelUpPartSelect.enter(get_target_character());
			CHelper.send_change_active_item(ITEM_CATEGORY.CHARACTER);
		});	
	}

	public static void enter () {
		CUIManager.get_uimanager().set_visible(UISTATE.MYROOM_CHARINVEN, false);
		CUIManager.get_uimanager().get_object(UISTATE.CHARACTER_LEVELUP_SELECT).GetComponent<CCharacterLevelUpSelect>().refresh();
		CUserinfoBarUI.update_title_text("UI_PAGE_TITLE_CHARACTER_LVUP");
	}

	public static void exit () {
		CUIManager.get_uimanager().set_visible(UISTATE.CHARACTER_LEVELUP_SELECT, false);
	}

	/// <summary>
	/// Reads the selection from the registered screen instance, so it returns null until a slot has
	/// been chosen after the last refresh.
	/// </summary>
	public static CCharacter get_target_character () {
		return CUIManager.get_uimanager().get_object(UISTATE.CHARACTER_LEVELUP_SELECT).GetComponent<CCharacterLevelUpSelect>().selected_char;
	}
}
