/*
 * Shows one battle grade as a mode card in a scrolled list and turns a touch into an entry
 * request. refresh_object binds the grade, sets the map and channel border sprites and the mode
 * text, and resets the card to its closed default look. On touch, single-channel grades request
 * single mode, grades for at most two players request individual multiplay, and larger grades swap
 * the card for its team-select button. button_state mirrors whether the default map view is shown,
 * so an opened card ignores further touches.
 */
using BATTLE_STYLE = MarbleGameServer.Enums.SELECTABLES.BATTLE_STYLE;
using UnityEngine;

public class CGameModeCashUI : CScrollItemSlot
{
    public enum BUTTON_STATE : byte
    {
        OPENED = 0,
        CLOSED
    }
    MarbleGameServer.ReferenceData.RefBattleGrade refgrade;
    UISprite map_bg;
    UISprite border_bg;
    UILabel text_mode;
    UISprite event_ribbon;
   
    public CGameModeTeamSelectButton teamselect_button { get; private set;  }
    public BUTTON_STATE button_state { get; private set; }

    void Awake ()
    {
        map_bg = CGameUtility.find_in(gameObject, "img01").GetComponent<UISprite>();
        text_mode = CGameUtility.find_in(gameObject, "text_mode").GetComponent<UILabel>();
        event_ribbon = CGameUtility.find_in(gameObject, "img_ribbon").GetComponent<UISprite>();
        border_bg = CGameUtility.find_in(gameObject, "bg_main").GetComponent<UISprite>();
        teamselect_button = gameObject.AddComponent<CGameModeTeamSelectButton>();

        CGameUtility.add_button_event(gameObject, gameObject, "on_touch");	
	}
    
    public void refresh_object(MarbleGameServer.ReferenceData.RefBattleGrade refgrade)
    {
        this.refgrade = refgrade;
        map_bg.spriteName = refgrade.resource_map;
        map_bg.MakePixelPerfect();
        button_state = BUTTON_STATE.CLOSED;
        hide_unused_objects();
        teamselect_button.refresh(this.refgrade);
        teamselect_button.set_visible(false);
        set_visible_default(true);

        // The border comes from the first reference channel whose channel_idx equals the grade's
        // channel_id.
        var refchannel = CSingletonMonobehaviour<CGameReferences>.Instance.ref_battlechannels.Find(obj => obj.channel_idx == refgrade.channel_id);
        border_bg.spriteName = refchannel.mode_bg;
        border_bg.MakePixelPerfect();
        text_mode.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[refgrade.map_textcode].text_format;   
    }
    void hide_unused_objects()
    {       
        NGUITools.SetActive(event_ribbon.gameObject, false);
    }

    public void open()
    {
        button_state = BUTTON_STATE.OPENED;
    }

    void on_touch()
    {
        if (button_state == BUTTON_STATE.OPENED)
            return;

        if (refgrade.channel_id == MarbleGameServer.ReferenceData.RefBattleGrade.SINGLE_CHANNEL_ID)
        {
            CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_enter_singlemode(refgrade.id);
        }
        else
        {
            // E.g. a 2-player grade requests individual multiplay at once, while a 4-player grade
            // opens team selection.
            if (refgrade.player_count <= 2)
            {
                CSingletonMonobehaviour<COutsidePacketSender>.Instance.enter_multiplaymode_req(BATTLE_STYLE.INDIVIDUAL, refgrade.id);
            }
            else
            {
                var mode_select_ui = CUIManager.get_uimanager().get_object(UISTATE.POPUP_GAME_MODE_SELECT).GetComponent<CGameModeSelectUI>();
                mode_select_ui.restore_mode_buttons();
                teamselect_button.set_visible(true);
                // Hiding the default view also marks this card OPENED, so later touches on it are
                // ignored.
                set_visible_default(false);
            }
        }
    }
    
    public void set_visible_default(bool flag)
    {
        // State follows visibility: shown means CLOSED and touchable, hidden means OPENED.
        if (flag == true)
            button_state = BUTTON_STATE.CLOSED;
        else
            button_state = BUTTON_STATE.OPENED;

        NGUITools.SetActive(map_bg.gameObject, flag);
    }

    public float play_effect()
    {
        // Queued clips play one after the other; the returned length of the first lets callers
        // time the start of the second.
        animation.PlayQueued("popup_game_mode_in_ani02");
        animation.PlayQueued("popup_game_mode_in_ani03");
        return animation["popup_game_mode_in_ani02"].length;
    }

    public override void on_purchase()
    {
        
    }

    public override void initialize()
    {
       
    }
}
