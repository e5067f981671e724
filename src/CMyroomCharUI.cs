/*
 * Character page of the my-room screen. enter makes it visible and calls show, which sets up the
 * tutorial guide, the network listener, the info bar and the character list, then displays the
 * owner's active character. Selecting a slot makes that character active and refreshes the list's
 * active marks, the info set and the 3D view. character_idx tracks the character on display and is
 * read back through get_selected_character_idx.
 */
using UnityEngine;
using MarbleGameServer.Character;
using MarbleGameServer;

public class CMyroomCharUI : MonoBehaviour {

	CCharacterMenuUI menu_ui;
	CCharacterListUI characterlist;
	CCharacterInfoSetUI charinfo_set;
	CCharImg3D charview;

	public long character_idx { get; private set; }

	void Awake()
	{
		menu_ui = gameObject.AddComponent<CCharacterMenuUI>();
		// The shop button on this page opens the item shop on the character category.
		gameObject.AddComponent<CMoveItemShopUI>().initialize(ITEM_CATEGORY.CHARACTER);
		characterlist = CUIManager.get_uimanager().get_object(UISTATE.CHARACTER_LIST).GetComponent<CCharacterListUI>();
		charinfo_set = CGameUtility.find_in(gameObject, "char_info").AddComponent<CCharacterInfoSetUI>();
		charview = gameObject.AddComponent<CCharImg3D>();
		charview.initialize(MarbleGameServer.ReferenceData.RefCharacterTall.UI_PAGE_TYPE.scaleshop);
	}

	public void show()
	{
		CSingletonMonobehaviour<CTutorialGuidePageManager>.Instance.show_if_first_entrance(TUTORIAL_GUIDE_PAGE_KEY.TUTO_CHAR);
		// While this page is shown, network messages go to the item shop's listener.
		CSingletonMonobehaviour<CNetworkManager>.Instance.change_listener(CItemShopUI.get_network_listener());
		CUIManager.get_uimanager().get_object(UISTATE.POPUP_GAME_MAIN_BAR).GetComponent<CUserinfoBarUI>().show();

		characterlist.refresh();

		CUser user = CSingleton<CUserManager>.Instance.Owner;

		MarbleGameServer.Character.CCharacter active_character = user.get_active_character();
		charinfo_set.refresh(active_character);
		character_idx = active_character.char_idx;

		charview.refresh(0, active_character.refitem);

		CUserinfoBarUI.update_title_text("UI_PAGE_TITLE_CHARACTER");
	}

	public void on_selected_slot(MarbleGameServer.Item.CItem item)
	{
		// The slot item's DB id finds the owned character, whose char_idx then becomes the active
		// character item.
		MarbleGameServer.Character.CCharacter character =  CSingleton<CUserManager>.Instance.Owner.find_character(item.ItemDBID);
		CSingleton<CUserManager>.Instance.Owner.change_active_item(ITEM_CATEGORY.CHARACTER, character.char_idx);

		CUIManager.get_uimanager().get_object(UISTATE.CHARACTER_LIST).GetComponent<CCharacterListUI>().refresh_client_active_items();
		charinfo_set.refresh(character);

		character_idx = character.char_idx;
		charview.refresh(0, character.refitem);
	}

	public void refresh_itemslots()
	{
	}

	public static void enter()
	{
		CUIManager.get_uimanager().set_visible(UISTATE.MYROOM_CHARINVEN, true);
		CUIManager.get_uimanager().get_object(UISTATE.MYROOM_CHARINVEN).GetComponent<CMyroomCharUI>().show();
	}

	public static long get_selected_character_idx()
	{
		// Reads the value from the page component, so it returns the character last shown or
		// selected there.
		return CUIManager.get_uimanager().get_object(UISTATE.MYROOM_CHARINVEN).GetComponent<CMyroomCharUI>().character_idx;
	}
}
