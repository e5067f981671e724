/*
 * Screens are looked up by UISTATE. get_object loads the prefab at Resources/UI/{state} the first
 * time a state is asked for, names the copy after the state, attaches the scripts listed for it
 * and keeps it hidden; later requests return that same object. set_visible goes through
 * get_object, so showing or hiding a screen also creates it. set_visible also keeps opened_uis in
 * the order screens were last shown, which latest_opened_ui reads. Fades, popup closing and the
 * tutorial focus are all built on set_visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Every screen and popup: one root object per UISTATE, named after it, made from its prefab on first use.
public class CUIManager : MonoBehaviour
{
    /// <summary>
    /// A method name kept as a string; screens in this document, such as CStarcardOpenedUI, name
    /// their back handler on_backbutton.
    /// </summary>
    public const string CANCEL_METHOD_NAME = "on_backbutton";

    /// <summary>
    /// A parameterless callback, run by begin_fade while the fade panel covers the screen.
    /// </summary>
    public delegate void Func();

    // The scripts each screen's prefab carries.
    static Dictionary<UISTATE, Type[]> prefab_scripts = new Dictionary<UISTATE, Type[]>
    {
        { UISTATE.LOGIN, new Type[] { typeof(CLoginUI), typeof(CGameLoadingUI) } },
        { UISTATE.MAIN_LICENSE, new Type[] { typeof(CLicenseUI) } },
        { UISTATE.MAIN_LICENSE_DETAIL, new Type[] { typeof(CLicenseDetailUI) } },
        { UISTATE.MESSAGEBOX_ONEBUTTON, new Type[] { typeof(CMessageBoxOneButton) } },
        { UISTATE.MESSAGEBOX_TWOBUTTONS, new Type[] { typeof(CMessageBoxTwoButtons) } },
        { UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_ITEM, new Type[] { typeof(CMessageBoxTwoButtonsWithItem) } },
        { UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_PRICE, new Type[] { typeof(CMessageBoxTwoButtonsWithPrice) } },
        { UISTATE.POPUP_GAME_EXIT, new Type[] { typeof(CPopupGameExitUI) } },
        { UISTATE.MAIN_MENU, new Type[] { typeof(CMainMenuUI) } },
        { UISTATE.POPUP_GAME_MAIN_BAR, new Type[] { typeof(CUserinfoBarUI), typeof(CGameMoneyEffectUI) } },
        { UISTATE.SHOP_MAIN, new Type[] { typeof(CItemShopUI) } },
        { UISTATE.SHOP_MAIN_BAR, new Type[] { typeof(CShopMainBarUI) } },
        { UISTATE.SHOP_CHARACTER, new Type[] { typeof(CItemShopChar), typeof(CItemShopCharDetail) } },
        { UISTATE.JEWEL_GACHA_UI, new Type[] { typeof(CItemShopChar) } },
        { UISTATE.SHOP_DICE, new Type[] { typeof(CItemShopDice) } },
        { UISTATE.SHOP_EMOTICON, new Type[] { typeof(CItemShopEmoticon) } },
        { UISTATE.SHOP_STARCARD, new Type[] { typeof(CItemShopStarcard) } },
        { UISTATE.POPUP_STARCARD_PURCHASE, new Type[] { typeof(CPopupStarcardPurchase) } },
        { UISTATE.POPUP_INSHOP_STARCARD_SELECT, new Type[] { typeof(CStarcardOpenedUI) } },
        { UISTATE.POPUP_INSHOP_CHAR_PURCHASE, new Type[] { typeof(CItemShopPurchaseConfirm) } },
        { UISTATE.POPUP_INSHOP_DICE_PURCHASE, new Type[] { typeof(CItemShopPurchaseConfirm) } },
        { UISTATE.POPUP_INSHOP_EMOTICON_PURCHASE, new Type[] { typeof(CItemShopPurchaseConfirm) } },
        { UISTATE.POPUP_CASH_PURCHASE, new Type[] { typeof(CCashPurchaseConfirmUI) } },
        { UISTATE.POPUP_STAR_CHARGE_01, new Type[] { typeof(CChargeStarUI) } },
        { UISTATE.POPUP_CHARGE_GAMEMONEY, new Type[] { typeof(CChargeStarUI) } },
        { UISTATE.POPUP_CHARGE_HEART, new Type[] { typeof(CChargeStarUI) } },
        { UISTATE.JEWEL_GACHA_RESULT_UI, new Type[] { typeof(CCharacterGachaResultUI) } },
        { UISTATE.POPUP_JEWEL_STUFF_GACHA, new Type[] { typeof(CPopupJewelStuffGacha) } },
        { UISTATE.POPUP_VIP_REWARD, new Type[] { typeof(CVipRewardUI) } },
        { UISTATE.POPUP_MAIN_FREE_CHARGE, new Type[] { typeof(CFreeChargeUI) } },
        { UISTATE.SOCIAL_FREE_CHARGE, new Type[] { typeof(CSocialFreeChargeUI) } },
        { UISTATE.FACEBOOK_CHARGE_NOTICE, new Type[] { typeof(CFacebookChargeNoticeUI) } },
        { UISTATE.POPUP_NOT_ENOUGH_GAME_POINT, new Type[] { typeof(CPopupNotEnoughHeart) } },
        { UISTATE.LEVELUP_ACCOUNT, new Type[] { typeof(CLevelupPopupUI) } },
        { UISTATE.LEVELUP_VIP, new Type[] { typeof(CLevelupPopupUI) } },
        { UISTATE.LEVELUP_MAKING, new Type[] { typeof(CLevelupPopupUI) } },
        { UISTATE.MYROOM_CHARINVEN, new Type[] { typeof(CMyroomCharUI) } },
        { UISTATE.CHARACTER_LIST, new Type[] { typeof(CCharacterListUI) } },
        { UISTATE.CHARACTER_LEVELUP_SELECT, new Type[] { typeof(CCharacterLevelUpSelect) } },
        { UISTATE.CHARACTER_LEVELUP_PART_SELECT, new Type[] { typeof(CCharacterLevelUpPartSelect) } },
        { UISTATE.CHARACTER_LEVELUP_RESULT, new Type[] { typeof(CCharacterLevelUpResultUI) } },
        { UISTATE.CHARACTER_CLASSUP, new Type[] { typeof(CCharacterClassUpUI) } },
        { UISTATE.CHARACTER_MIX, new Type[] { typeof(CCharacterClassUpUI) } },
        { UISTATE.CHARACTER_CLASSUP_RESULT, new Type[] { typeof(CCharacterClassUpResultUI) } },
        { UISTATE.MYROOM_DICEINVEN, new Type[] { typeof(CMyroomDiceUI) } },
        { UISTATE.DICE_ITEM_LIST, new Type[] { typeof(CDiceListUI) } },
        { UISTATE.POPUP_JEWEL_EQUIP, new Type[] { typeof(CJewelEquipUI) } },
        { UISTATE.POPUP_JEWEL_REMOVE_FROM_SLOT, new Type[] { typeof(CRemoveJewelFromSlotUI) } },
        { UISTATE.MAKE_JEWEL_UI, new Type[] { typeof(CMakeJewelUI), typeof(CUserJewelListInMakeJewelUI) } },
        { UISTATE.JEWELLIST_IN_MAKE_SHOP, new Type[] { typeof(CUserJewelListUI) } },
        { UISTATE.MAKE_JEWEL_RESULT, new Type[] { typeof(CMakeJewelResultUI) } },
        { UISTATE.BREAKDOWN_JEWEL_RESULT, new Type[] { typeof(CBreakdownJewelResultUI) } },
        { UISTATE.MAIN_CHARACTER_DICE_INFO, new Type[] { typeof(CMainCharacterDiceInfoUI) } },
        { UISTATE.SHOP_EMOTICON_DETAIL, new Type[] { typeof(CEmoticonDetailUI) } },
        { UISTATE.ACCOUNT_LEVELUP_DICE_INFO, new Type[] { typeof(CLevelupDiceInfoUI) } },
        { UISTATE.SPECIAL_SKILL_UI, new Type[] { typeof(CJewelSpecialSkillUI) } },
        { UISTATE.POPUP_MAILBOX, new Type[] { typeof(CMailBoxUI) } },
        { UISTATE.POPUP_FRIEND_BATTLE_MAILBOX, new Type[] { typeof(CFriendBattleMailBoxUI) } },
        { UISTATE.SOCIAL_RANK_PAGE, new Type[] { typeof(CSocialRankUI) } },
        { UISTATE.BAND_USER_LIST_UI, new Type[] { typeof(CBandUserListUI) } },
        { UISTATE.BAND_INVITE_USER_LIST_UI, new Type[] { typeof(CBandUserListUI) } },
        { UISTATE.POPUP_INGAME_CITY_PRICE_BOARD, new Type[] { typeof(CCityPriceboard) } },
        { UISTATE.BATTLE_LOADING, new Type[] { typeof(CBattleLoadingUI), typeof(CBattleMatchingUI) } },
        { UISTATE.BATTLE_PLAY_ROOM, new Type[] { typeof(CMoneyEffectManager), typeof(CSpecialSkillUIManager), typeof(CBattlePlayUI) } },
        { UISTATE.POPUP_BUY_CITY, new Type[] { typeof(CPopupBuyCity) } },
        { UISTATE.POPUP_SELL_CITY, new Type[] { typeof(CSellCityUI), typeof(COpenInsolvencyUIButton) } },
        { UISTATE.POPUP_INGAME_RESULT, new Type[] { typeof(CGameResultUI) } },
        { UISTATE.INGAME_MONEY_EFFECT, new Type[] { typeof(CIngameMoneyEffectUI) } },
        { UISTATE.POPUP_INGAME_MISSION_SUCCESS, new Type[] { typeof(CIngameMissionPopup) } },
        { UISTATE.POPUP_INGAME_MISSION_CANCELED, new Type[] { typeof(CIngameMissionPopup) } },
        { UISTATE.CHOICE_CITY_STARCITY, new Type[] { typeof(CChoiceCityCommonUI) } },
        { UISTATE.CHOICE_CITY_GAMECARD, new Type[] { typeof(CChoiceCityCommonUI) } },
        { UISTATE.CHOICE_CITY_FORCE_SELL, new Type[] { typeof(CChoiceCityCommonUI) } },
        { UISTATE.CHOICE_CITY_FOR_SKILLTOLLCOST, new Type[] { typeof(CChoiceCityCommonUI) } },
        { UISTATE.CHOICE_CITY_CHANGE, new Type[] { typeof(CChoiceCityCommonUI) } },
        { UISTATE.POPUP_INGAME_CANNON_CONFIRM, new Type[] { typeof(CChoiceCityCommonUI) } },
        { UISTATE.CHOICE_CITY_FOR_TRAVEL, new Type[] { typeof(CChoiceCityTravel) } },
        { UISTATE.CHOICE_CITY_FOR_SKILLMOVE, new Type[] { typeof(CChoiceCityTravel) } },
        { UISTATE.POPUP_INGAME_USE_ACTIONCARD_NOTIFY, new Type[] { typeof(CPopupingameGiftMoney) } },
        { UISTATE.POPUP_INGAME_CHAT, new Type[] { typeof(CIngameChatUI) } },
        { UISTATE.POPUP_INGAME_ROLL_NUM, new Type[] { typeof(CRollNumberUI) } },
        { UISTATE.POPUP_SPELLCARD, new Type[] { typeof(CSpellcardInfo) } },
        { UISTATE.POPUP_INGAME_STATUS_MSG, new Type[] { typeof(CIngameStatusPopup) } },
        { UISTATE.NOT_USED_POPUP_INGAME_STATUSMSG, new Type[] { typeof(CPopupIngameStatusMsg) } },
        { UISTATE.POPUP_INGAME_SALARY, new Type[] { typeof(CPopupIngameSalary) } },
        { UISTATE.POPUP_INGAME_CHEAT_BUTTON, new Type[] { typeof(CCheatButtonUI) } },
        { UISTATE.POPUP_INGAME_CHEAT_DICES, new Type[] { typeof(CCheatRollDiceUI) } },
        { UISTATE.POPUP_INGAME_ESCAPE_ISLAND, new Type[] { typeof(CPopupIngameEscapeIsland) } },
        { UISTATE.CHARGE_ISLAND, new Type[] { typeof(CPopupIngameChargeIsland) } },
        { UISTATE.POPUP_BUY_ISLAND, new Type[] { typeof(CPopupIngameBuyIsland) } },
        { UISTATE.POPUP_INGAME_UPGRADE_TO_STARCITY, new Type[] { typeof(CPopupIngameUpgradeToStarcity) } },
        { UISTATE.POPUP_INGAME_USER_INPUT, new Type[] { typeof(CPopupIngameUserInputUI) } },
        { UISTATE.CHANCECARD_SAVE, new Type[] { typeof(CAskGamecardUI) } },
        { UISTATE.POPUP_INGAME_ASK_ACTIONCARD, new Type[] { typeof(CPopupIngameAskActioncard) } },
        { UISTATE.POPUP_INGAME_TURN_CARD, new Type[] { typeof(CPopupIngameTurnCard) } },
        { UISTATE.POPUP_INGAME_INSOLVENCY_REQ, new Type[] { typeof(CPopupIngameInsolvency) } },
        { UISTATE.POPUP_INGAME_PRESENT, new Type[] { typeof(CPopupIngameGift) } },
        { UISTATE.INGAME_LUCKY_GAME, new Type[] { typeof(CIngameLuckyGame) } },
        { UISTATE.POPUP_INGAME_MISSION_NOTICE, new Type[] { typeof(CPopupIngameMissionNotice) } },
        { UISTATE.POPUP_INGAME_PLAYER_DETAIL_INFO_01, new Type[] { typeof(CPopupIngamePlayerInfoUI) } },
        { UISTATE.POPUP_INGAME_PLAYER_DETAIL_INFO_02, new Type[] { typeof(CPopupIngamePlayerInfoUI) } },
        { UISTATE.POPUP_INGAME_PLAYER_DETAIL_INFO_03, new Type[] { typeof(CPopupIngamePlayerInfoUI) } },
        { UISTATE.POPUP_INGAME_PLAYER_DETAIL_INFO_04, new Type[] { typeof(CPopupIngamePlayerInfoUI) } },
        { UISTATE.POPUP_INGAME_BLOCK_INFO, new Type[] { typeof(CPopupIngameBlockInfo) } },
        { UISTATE.POPUP_INGAME_CITY_DETAIL_INFO, new Type[] { typeof(CPopupIngameCityInfo) } },
        { UISTATE.POPUP_INGAME_BLOCK_STATE_CHANGED, new Type[] { typeof(CPopupIngameNotice) } },
        { UISTATE.MAIN_BG, new Type[] { typeof(CPopupMainBg) } },
        { UISTATE.GAME_RESULT_PRIZE_UI, new Type[] { typeof(CGameResultPrizeUI) } },
        { UISTATE.POPUP_INGAME_SKILL_INFO_LEFT, new Type[] { typeof(CSkillSpeechUI) } },
        { UISTATE.ACCOUNT_LEVELUP_REWARD, new Type[] { typeof(CLevelupRewardUI) } },
        { UISTATE.POPUP_GAME_MODE_ENTRANCE, new Type[] { typeof(CGameModeEntranceUI) } },
        { UISTATE.POPUP_GAME_MODE_SELECT, new Type[] { typeof(CGameModeSelectUI) } },
        { UISTATE.POPUP_TUTORIAL_MYINFO, new Type[] { typeof(CTutorialMyInfoUI) } },
        { UISTATE.POPUP_TUTORIAL_SPEECH, new Type[] { typeof(CTutorialSpeechUI) } },
        { UISTATE.POPUP_TUTORIAL_REWARD, new Type[] { typeof(CTutorialRewardUI) } },
        { UISTATE.POPUP_ISLAND_MONOPOLY, new Type[] { typeof(CIslandMonopolyUI) } },
        { UISTATE.POPUP_DEFAULT_NOTENOUGH_GAMEMONEY, new Type[] { typeof(CPopupNotEnoughtMoneyUI) } },
        { UISTATE.POPUP_DEFAULT_NOTENOUGH_STAR, new Type[] { typeof(CPopupNotEnoughtMoneyUI) } },
        { UISTATE.POPUP_GAME_GUIDE, new Type[] { typeof(CGameGuideUI) } },
    };

    /// <summary>
    /// Assigned only inside get_uimanager, so a CUIManager component added some other way does not
    /// become the shared instance.
    /// </summary>
    static CUIManager uimanager;

    /// <summary>
    /// One object per UISTATE once it is created. Entries are never removed, so a hidden screen
    /// keeps its object and its state.
    /// </summary>
    Dictionary<UISTATE, GameObject> ui_objects = new Dictionary<UISTATE, GameObject>();
    /// <summary>
    /// The visible screens, oldest first. A state appears at most once, because set_visible removes
    /// it before adding it again.
    /// </summary>
    List<UISTATE> opened_uis = new List<UISTATE>();
    /// <summary>
    /// The number of steps finished so far, raised by finished_one_loading_step; nothing here
    /// resets it.
    /// </summary>
    int loading_step;

    // How many resource steps the loading screen counts.
    public int loading_step_count;

    public UISTATE latest_opened_ui
    {
        // The most recently shown screen that is still visible, or NONE when nothing is. Example:
        // show A, show B, then hide B, and A is returned.
        get { return opened_uis.Count == 0 ? UISTATE.NONE : opened_uis[opened_uis.Count - 1]; }
    }

    public static CUIManager get_uimanager()
    {
        // Unity's null comparison also counts a destroyed object, so after the manager's object is
        // destroyed the next call builds a new one.
        if (uimanager == null)
        {
            uimanager = new GameObject("CUIManager").AddComponent<CUIManager>();
        }
        return uimanager;
    }

    /// <summary>
    /// True once get_object has made the screen, visible or not. Unlike get_object, this check
    /// never creates anything.
    /// </summary>
    public bool has_created(UISTATE state)
    {
        return ui_objects.ContainsKey(state);
    }

    public GameObject get_object(UISTATE state)
    {
        GameObject obj;
        if (ui_objects.TryGetValue(state, out obj))
        {
            return obj;
        }
        // The prefab has to sit at UI/ under the exact name of the enum member; a state without a
        // prefab there cannot be created.
        obj = (GameObject)Instantiate(Resources.Load("UI/" + state));
        // Renaming drops the (Clone) suffix that Instantiate adds, so find_uistate can parse the
        // object's name back into its state.
        obj.name = state.ToString();
        // The object is stored before any script is added. A script whose Awake runs during
        // AddComponent and asks for this same state then gets this object instead of starting a
        // second copy.
        ui_objects.Add(state, obj);
        Type[] scripts;
        // A state with no entry keeps the prefab as it is. Several states list the same type, such
        // as the three level-up popups with CLevelupPopupUI, and each object gets its own
        // instance.
        if (prefab_scripts.TryGetValue(state, out scripts))
        {
            foreach (Type script in scripts)
            {
                obj.AddComponent(script);
            }
        }
        // The disconnect popup has no script entry. Its button is wired here, sending
        // move_to_title to the network manager's object.
        if (state == UISTATE.POPUP_DISCONNECT_SERVER)
        {
            // the prefab's OK button takes the player back to the title
            CGameUtility.add_button_event(CGameUtility.find_in(obj, "Button_ok"), CSingletonMonobehaviour<CNetworkManager>.Instance.gameObject, "move_to_title");
        }
        // Every new screen starts hidden, however its prefab was saved. Only set_visible shows it.
        obj.SetActive(false);
        return obj;
    }

    public UISTATE find_uistate(string name)
    {
        // Enum.Parse is case-sensitive and throws on a name that is not a UISTATE member, such as
        // one that still ends in (Clone).
        return (UISTATE)Enum.Parse(typeof(UISTATE), name);
    }

    public void set_visible(UISTATE state, bool visible)
    {
        // Because this goes through get_object, hiding a screen that was never shown still creates
        // it.
        get_object(state).SetActive(visible);
        // Removing the state first moves a screen that is shown again to the end of opened_uis
        // instead of listing it twice. Hiding leaves it out.
        opened_uis.Remove(state);
        if (visible)
        {
            opened_uis.Add(state);
        }
    }

    public void set_visible_all(bool visible)
    {
        // Only screens already created are affected. The keys are copied into a list before
        // set_visible runs for each one.
        foreach (UISTATE state in new List<UISTATE>(ui_objects.Keys))
        {
            set_visible(state, visible);
        }
    }

    public void goto_main()
    {
        begin_fade(() =>
        {
            // This also hides the fade panel. The next line shows it again, so the screen stays
            // covered until fade hides it 0.3 seconds later.
            set_visible_all(false);
            set_visible(UISTATE.FADE_INOUT_PANEL, true);    // the fade is still on
            set_visible(UISTATE.MAIN_MENU, true);
            get_object(UISTATE.MAIN_MENU).GetComponent<CMainMenuUI>().enter_ui();
        });
    }

    public void close_all_popups()
    {
        foreach (UISTATE state in new List<UISTATE>(ui_objects.Keys))
        {
            // The test is on enum names, and only created screens are checked. For example,
            // POPUP_GAME_EXIT is hidden, while POPUP_GAME_MODE_SELECT and POPUP_GAME_MAIN_BAR stay
            // as they are.
            if (state.ToString().StartsWith("POPUP_") && state != UISTATE.POPUP_GAME_MAIN_BAR && !state.ToString().StartsWith("POPUP_GAME_MODE_"))   // the info bar and the mode screens stay
            {
                set_visible(state, false);
            }
        }
    }

    // Screens that this build does not use.
    public bool is_ignore_list_activated(UISTATE state)
    {
        // This is a name test only. The NOT_USED_POPUP_INGAME_STATUSMSG entry in prefab_scripts
        // matches it.
        return state.ToString().StartsWith("NOT_USED_");
    }

    public void set_visible_loading_icon(bool visible)
    {
        // The icon is the POPUP_SYSTEM_TYPE_02 screen. Its name begins with POPUP_, so
        // close_all_popups hides it as well.
        set_visible(UISTATE.POPUP_SYSTEM_TYPE_02, visible);
    }

    public void show_default_message_box()
    {
        // The text is read from the reference text POPUP_NETWORK_ERROR, so the reference data has
        // to be loaded before this box is shown.
        CMessageBoxOneButton.show_msgbox(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["POPUP_NETWORK_ERROR"].text_format);
    }

    // One more resource checked or downloaded: the loading bar moves on.
    public void finished_one_loading_step(bool is_cached)
    {
        ++loading_step;
        // The first value is the fraction of steps done; 3 of 12 gives 0.25. With
        // loading_step_count at 0, the float division gives infinity instead of a fraction.
        get_object(UISTATE.LOGIN).GetComponent<CGameLoadingUI>().update_progress(
            (float)loading_step / loading_step_count, loading_step, loading_step_count, is_cached, 0.2f);
    }

    // Fades out, runs fn behind the fade, fades in.
    public void begin_fade(Func fn)
    {
        // This runs as a coroutine on this component, so the call returns at once and fn runs
        // about 0.3 seconds later.
        StartCoroutine(fade(fn));
    }

    IEnumerator fade(Func fn)
    {
        // The panel shows at once, fn runs after 0.3 s, and the panel hides after another 0.3 s,
        // about 0.6 s in all. Fades that overlap share the one panel, so the first to finish
        // uncovers the screen.
        set_visible(UISTATE.FADE_INOUT_PANEL, true);
        yield return new WaitForSeconds(0.3f);
        fn();
        yield return new WaitForSeconds(0.3f);
        set_visible(UISTATE.FADE_INOUT_PANEL, false);
    }

    public static void enable_children_collider(GameObject root, bool enable)
    {
        // Passing true also collects colliders on inactive children and on root itself, so the
        // whole subtree is switched.
        foreach (Collider collider in root.GetComponentsInChildren<Collider>(true))
        {
            collider.enabled = enable;
        }
    }

    public void show_focus()
    {
        set_visible(UISTATE.POPUP_TUTORIAL_FOCUS, true);
    }

    public void hide_focus()
    {
        set_visible(UISTATE.POPUP_TUTORIAL_FOCUS, false);
    }

    // The tutorial's focus ring over an object; only it can be touched.
    public void move_focus_to(GameObject target, float scale)
    {
        // The focus is placed first, then the colliders under target are turned on. This switches
        // off no colliders anywhere else.
        move_focus_to_without_enable_collider(target, scale);
        enable_children_collider(target, true);
    }

    public void move_focus_to_without_enable_collider(GameObject target, float scale)
    {
        // Through set_visible, show_focus creates the focus popup on first use, so get_object on
        // the next line returns that same, now visible object.
        show_focus();
        GameObject focus = get_object(UISTATE.POPUP_TUTORIAL_FOCUS);
        focus.transform.position = target.transform.position;
        // The scale is set, not multiplied: 1.5 gives (1.5, 1.5, 1.5), whatever the earlier scale
        // was.
        focus.transform.localScale = Vector3.one * scale;
    }

    public void set_position_on_screen(GameObject ui, Vector3 world_position)
    {
        // The world position is applied as it is, with no camera conversion.
        ui.transform.position = world_position;
    }

    // What lies under the finger: what NGUI's camera last hit.
    public bool get_rayinfo(out RaycastHit hit)
    {
        // UICamera.lastHit is NGUI's latest raycast. A hit with no collider counts as nothing
        // under the finger.
        hit = UICamera.lastHit;
        return hit.collider != null;
    }

    public UIAtlas find_atlas_by_name(string atlas_name)
    {
        // This loads Resources/Atlas/{atlas_name} on every call. The cast and GetComponent expect
        // a GameObject that carries a UIAtlas.
        return ((GameObject)Resources.Load("Atlas/" + atlas_name)).GetComponent<UIAtlas>();
    }

    public IEnumerator load_profile_from_web(UITexture texture_ui, string url)
    {
        // This is an iterator, so it has to be run with StartCoroutine to download anything.
        WWW www = new WWW(url);
        // Yielding the WWW resumes the coroutine once the download has ended.
        yield return www;
        // On an error the texture is left as it was.
        if (string.IsNullOrEmpty(www.error))
        {
            texture_ui.mainTexture = www.texture;
        }
    }

    // The waiting room's frame: its own colour for the player at that index, and a mark for me.
    public static void apply_waitingroom_framecolor(UISprite bg, UISprite team_mark, byte player_index, bool is_me)
    {
        // Indexes start at 0 but sprite names at 01 with two digits, so player_index 1 uses
        // ms_waiting_frame_02.
        bg.spriteName = string.Format("ms_waiting_frame_{0:D2}", player_index + 1);
        // is_me replaces only the numbered mark; the frame still follows the index.
        team_mark.spriteName = is_me ? "ms_waiting_mark_me" : string.Format("ms_waiting_mark_{0:D2}", player_index + 1);
    }
}
