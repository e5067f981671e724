/*
 * Drives the scripted tutorial. reset arms the first scene from the tutorial reference list,
 * either as a packet-sniffer handler for a given playdata or as a pending client type that
 * run_by_client_type matches. Playing a scene locks the playdata dispatcher, opens the speech
 * popup and queues the scene's speeches. show_next_speech is also wired to the speech UI's next
 * button; it pops one speech, starts that speech's named coroutine from the Methods section with
 * its string parameter, and shows its text and face. When the queue empties or a speech has no
 * text, the popup closes, the next scene is armed and the dispatcher is unlocked.
 */
using ROOM_MODE = MarbleGameServer.Enums.SELECTABLES.ROOM_MODE;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MarbleGameServer.ReferenceData;


public class CTutorialManager : CSingletonMonobehaviour<CTutorialManager>
{
    public string current_focus_tag_name { get; private set; }
    /// <summary>
    /// Index of the next scene to arm in the tutorial reference list; register_next_scene reads and
    /// then advances it, and reset sets it back to 0.
    /// </summary>
    private int current_scene_index;
    private RefTutorialScene ref_current_scene;
    private Queue<COperatorSpeechData> speeches;
    private CTutorialSpeechUI speech_ui;
    /// <summary>
    /// Client type that run_by_client_type must be given to start the armed scene; show_next_speech
    /// clears it to NONE on every speech.
    /// </summary>
    private RefTutorialScene.CLIENT_TYPE_DATA next_client_type_data;
    public delegate void Func();
    /// <summary>
    /// Actions run by call for each EVENT_TYPE; Awake maps every value to hiding the focus
    /// highlight.
    /// </summary>
    private Dictionary<EVENT_TYPE, Func> callback_when_event;

    public enum EVENT_TYPE
    {
        AFTER_ROLL, BUILD, AFTER_USE_SKILL
    }


    public enum TUTORIAL_FINISH_FLAG : byte
    {
        PLAYING, FINISHED
    }
    /// <summary>
    /// Set to PLAYING by reset and to FINISHED by on_tutorial_finished; the manager itself only
    /// stores and reports it.
    /// </summary>
    TUTORIAL_FINISH_FLAG finish_flag;

    void Awake()
    {
        speeches = new Queue<COperatorSpeechData>();
        callback_when_event = new Dictionary<EVENT_TYPE, Func>();
        // CUIManager's instance must already exist here, since its hide_focus is bound as the
        // callback for all three events.
        callback_when_event.Add(EVENT_TYPE.AFTER_ROLL, CUIManager.get_uimanager().hide_focus);
        callback_when_event.Add(EVENT_TYPE.BUILD, CUIManager.get_uimanager().hide_focus);
        callback_when_event.Add(EVENT_TYPE.AFTER_USE_SKILL, CUIManager.get_uimanager().hide_focus);

        initialize();
    }

    void initialize()
    {
        // Cached once; show_next_speech writes the text and face through this component.
        speech_ui = CUIManager.get_uimanager().get_object(UISTATE.POPUP_TUTORIAL_SPEECH).GetComponent<CTutorialSpeechUI>();
    }


    /// <summary>
    /// Returns the gauge bounds to 0 to 100, marks the tutorial as playing and restarts from the
    /// first scene.
    /// </summary>
    public void reset()
    {
        reset_dice_gauge();
        finish_flag = TUTORIAL_FINISH_FLAG.PLAYING;

        current_scene_index = 0;
        ref_current_scene = null;

        // Outside tutorial rooms no scene is armed after the counters are reset.
        if(CSingletonMonobehaviour<CGameBoardManager>.Instance.RoomMode == ROOM_MODE.TUTORIAL)
        {
            register_next_scene();
        }        
    }



    public void on_tutorial_finished()
    {
        finish_flag = TUTORIAL_FINISH_FLAG.FINISHED;
    }


    public bool is_tutorial_finished()
    {
        return (finish_flag == TUTORIAL_FINISH_FLAG.FINISHED) ? true : false;
    }


    /// <summary>
    /// Started either by the packet sniffer for a PLAYDATA scene or by run_by_client_type; the
    /// dispatcher lock taken here is released only when show_next_speech reaches the scene's end.
    /// </summary>
    IEnumerator play_scene()
    {
        CSingleton<CPlaydataDispatcher>.Instance.lock_on();

        set_visible_speech_ui(true);

        speeches.Clear();
        // The queue is rebuilt from the reference data each time, so speeches left over from a
        // scene that ended early on an empty text are dropped here.
        ref_current_scene.speeches.ForEach(obj => speeches.Enqueue(obj));
        show_next_speech();

        yield return 0;
    }

    void register_next_scene()
    {
        List<RefTutorialScene> ref_list = CSingletonMonobehaviour<CGameReferences>.Instance.ref_tutorial_scenes;
        // Past the last scene nothing new is armed and the index stays put, so later calls do
        // nothing.
        if (ref_list.Count <= current_scene_index)
        {
            return;
        }

        ref_current_scene = ref_list[current_scene_index];
        current_scene_index++;

        // A PLAYDATA scene waits for that playdata through the packet sniffer; any other scene
        // waits for run_by_client_type with its client type.
        if (ref_current_scene.timing_type == RefTutorialScene.TIMING_TYPE.PLAYDATA)
        {
            Debug.Log("----------------- tutorial register next scene " + ref_current_scene.playdata);
            CSingletonMonobehaviour<CPacketSniffer>.Instance.add_handler(ref_current_scene.playdata, play_scene);
        }
        else
        {
            next_client_type_data = ref_current_scene.client_type;
        }
    }

    /// <summary>
    /// Speech being shown; the focus coroutines read its focus_scale, which is already set because
    /// StartCoroutine runs them up to their first yield before returning.
    /// </summary>
    COperatorSpeechData last_speech_data;

    void show_next_speech()
    {
        CUIManager.get_uimanager().hide_focus();
        // Cleared on every speech, so a client-type trigger can match a real type again only after
        // the scene ends and register_next_scene sets the next value.
        next_client_type_data = RefTutorialScene.CLIENT_TYPE_DATA.NONE;

        // The queue is empty, so the scene is over: the popup closes, the next scene is armed and
        // the dispatcher lock from play_scene is released.
        if (speeches.Count <= 0)
        {
            set_visible_speech_ui(false);
            register_next_scene();
            CSingleton<CPlaydataDispatcher>.Instance.unlock();
            return;
        }

        last_speech_data = speeches.Dequeue();
        if (last_speech_data.method_name.Length > 0)
        {
            Debug.Log("---- run method " + last_speech_data.method_name + ",  param " + last_speech_data.parameter);
            // Started by name so the speech data can pick any IEnumerator in the Methods section
            // with its string parameter; this is also what lets hide_dicecontrol stop
            // check_dicecontrol by name.
            StartCoroutine(last_speech_data.method_name, last_speech_data.parameter);
        }
        else
        {
            // A speech with no method closes the my-info highlight left by an earlier speech.
            hide_all_additional_ui();
        }

        // A speech without text still runs its method above, then ends the scene at once, even if
        // speeches remain queued, the same way an empty queue does.
        if (last_speech_data.text.Length <= 0)
        {
            set_visible_speech_ui(false);
            register_next_scene();
            CSingleton<CPlaydataDispatcher>.Instance.unlock();
            return;
        }
        speech_ui.set_text(last_speech_data.text);
        speech_ui.change_face(last_speech_data.face_sprite);
    }

    void set_visible_speech_ui(bool flag)
    {
        CTutorialSpeechUI.set_visible(flag);
    }

    /// <summary>
    /// Plays the armed scene only when its client type equals type; otherwise the coroutine ends
    /// without effect. play_scene yields once, so the wait lasts one frame.
    /// </summary>
    public IEnumerator run_by_client_type(RefTutorialScene.CLIENT_TYPE_DATA type)
    {
        if (next_client_type_data == type)
        {
            yield return StartCoroutine(play_scene());
        }
    }





    /////////
    //Methods

    public void restore_playerinfo_animation()
    {
        // The slot at index 2 of player_slots carries the tutorial slot animation; restore plays
        // its second clip.
        CTutorialMyinfoSlotAnimation ani = CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.player_slots[2].GetComponent<CTutorialMyinfoSlotAnimation>();
        ani.restore();
    }

    IEnumerator show_photo_info(string param)
    {
        CTutorialMyInfoUI.show(CTutorialMyInfoUI.RECTANGLE_TYPE.PHOTO);
        yield return 0;
    }

    IEnumerator show_playerinfo(string param)
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_TUTORIAL_MYINFO, false);
        restore_playerinfo_animation();

        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_PLAYER_DETAIL_INFO_03, true);
        CPopupIngamePlayerInfoUI ui = CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_PLAYER_DETAIL_INFO_03).GetComponent<CPopupIngamePlayerInfoUI>();
        // param is the player index as text, parsed with byte.Parse, so it must be a number from 0
        // to 255.
        ui.apply_playerinfo(CSingleton<CPlayerManager>.Instance.get_player(byte.Parse(param)));

        ui.gameObject.GetComponent<CTutorialPlayerDetailInfoAnimation>().appear();
        yield return 0;
    }

    IEnumerator hide_playerinfo(string param)
    {
        CPopupIngamePlayerInfoUI ui = CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_PLAYER_DETAIL_INFO_03).GetComponent<CPopupIngamePlayerInfoUI>();
        ui.apply_playerinfo(CSingleton<CPlayerManager>.Instance.get_player(byte.Parse(param)));

        ui.gameObject.GetComponent<CTutorialPlayerDetailInfoAnimation>().restore();
        yield return 0;
    }

    IEnumerator show_cash_info(string param)
    {
        CTutorialMyinfoSlotAnimation ani = CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.player_slots[2].GetComponent<CTutorialMyinfoSlotAnimation>();
        ani.appear();
        // Waits the length of the slot's appear clip, so the cash box shows only after the slot
        // has animated in.
        yield return new WaitForSeconds(ani.get_animation_length(true));

        CTutorialMyInfoUI.show(CTutorialMyInfoUI.RECTANGLE_TYPE.CASH);
        yield return 0;
    }

    IEnumerator show_asset_info(string param)
    {
        CTutorialMyInfoUI.show(CTutorialMyInfoUI.RECTANGLE_TYPE.ASSET);
        yield return 0;
    }

    IEnumerator show_rank_info(string param)
    {
        CTutorialMyInfoUI.show(CTutorialMyInfoUI.RECTANGLE_TYPE.RANK);
        yield return 0;
    }

    IEnumerator show_roll_button(string param)
    {
        CUIManager.get_uimanager().move_focus_to(CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.rolldice_button, last_speech_data.focus_scale);
        yield return 0;
    }



    /// <summary>
    /// Inclusive gauge bounds checked by is_succeeded_dicecontrol; reset_dice_gauge sets them to 0
    /// and 100.
    /// </summary>
    short min_dice_gauge;
    short max_dice_gauge;


    IEnumerator check_dicecontrol(string param)
    {
        // param has the form min~max: "30~70" gives min 30 and max 70, so a gauge percentage of 50
        // passes and 71 fails.
        List<byte> ranges = CMirotraHelper.split_bytes(param, '~');
        min_dice_gauge = ranges[0];
        max_dice_gauge = ranges[1];

        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_TUTORIAL_DICE_CONTROL_EFFECT, true);

        GameObject dice_control_effect = CUIManager.get_uimanager().get_object(UISTATE.POPUP_TUTORIAL_DICE_CONTROL_EFFECT);
        GameObject point_effect = CGameUtility.find_in(dice_control_effect, "ef01");
        NGUITools.SetActive(point_effect, false);

        GameObject roll_obj = CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_ROLL);
        GameObject gauge_obj = CGameUtility.find_in(roll_obj, "dice_gauge");

        CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.show_dice_gauge_background();
        bool prev_gauge_visible = false;

        // Never exits on its own: each frame it mirrors the dice gauge's activeSelf onto the ef01
        // effect, toggling only on a change, until hide_dicecontrol stops it.
        while (true)
        {
            bool gauge_visible = gauge_obj.activeSelf;
            if (prev_gauge_visible != gauge_visible)
            {
                prev_gauge_visible = gauge_visible;
                NGUITools.SetActive(point_effect, gauge_visible);
            }
            yield return 0;
        }
    }

    void reset_dice_gauge()
    {
        min_dice_gauge = 0;
        max_dice_gauge = 100;
    }

    /// <summary>
    /// Reads the current gauge percentage and checks it against the bounds; with the reset values
    /// any percentage from 0 to 100 succeeds.
    /// </summary>
    public bool is_succeeded_dicecontrol()
    {
        short per = CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.get_dice_gauge_percentage();
        if (per >= min_dice_gauge && per <= max_dice_gauge)
        {
            return true;
        }
        return false;
    }

    IEnumerator hide_dicecontrol(string param)
    {
        reset_dice_gauge();
        // A string-based StopCoroutine stops only coroutines that were started by name, which is
        // how show_next_speech starts check_dicecontrol.
        StopCoroutine("check_dicecontrol");
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_TUTORIAL_DICE_CONTROL_EFFECT, false);
        yield return 0;
    }

    IEnumerator build_hotel(string param)
    {
        GameObject point = CGameUtility.find_about_all_children(CUIManager.get_uimanager().get_object(UISTATE.POPUP_BUY_CITY), "house04");
        CUIManager.get_uimanager().move_focus_to(point, last_speech_data.focus_scale);
        yield return 0;
    }

    IEnumerator use_skill(string param)
    {
        GameObject obj = CGameUtility.find_about_all_children(CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_USER_INPUT), "Button_ok");
        CUIManager.get_uimanager().move_focus_to(obj, last_speech_data.focus_scale);
        yield return 0;
    }

    IEnumerator build_building(string param)
    {
        GameObject point = CGameUtility.find_about_all_children(CUIManager.get_uimanager().get_object(UISTATE.POPUP_BUY_CITY), "house03");
        CUIManager.get_uimanager().move_focus_to(point, last_speech_data.focus_scale);
        yield return 0;
    }

    IEnumerator focus_to_block(string param)
    {
        // param is the board block number as text.
        short block_number = short.Parse(param);
        show_block_info_ui(block_number);
        CSingletonMonobehaviour<CGameBoardManager>.Instance.set_enable_block_collider(block_number);
        CHelper.set_block_select_highlight(block_number);
        CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.BlockControllerUI.lock_controller();

        // For about one second the focus popup is placed over the block's screen position each
        // frame; the block's world position is read once, before the loop.
        float begin = Time.time;
        Vector3 block_pos = CSingletonMonobehaviour<CGameBoardManager>.Instance.get_tile(LOAD_TYPE.main, block_number).transform.position;
        CUIManager.get_uimanager().show_focus();

        while ((Time.time - begin) <= 1.0f)
        {
            CUIManager.get_uimanager().set_position_on_screen(CUIManager.get_uimanager().get_object(UISTATE.POPUP_TUTORIAL_FOCUS), block_pos);
            yield return 0;
        }
        yield return 0;
    }

    /// <summary>
    /// Forwards the block choice to whichever city choice popup is open. The skill-move popup takes
    /// precedence and returns early, while the star city and travel popups are both notified if
    /// both are open.
    /// </summary>
    void show_block_info_ui(short block_number)
    {
        CChoiceCityTravel escape_choice_city = CUIManager.get_uimanager().get_object(UISTATE.CHOICE_CITY_FOR_SKILLMOVE).GetComponent<CChoiceCityTravel>();
        if (escape_choice_city.gameObject.activeSelf)
        {
            escape_choice_city.on_choice_city(block_number);
            return;
        }

        CChoiceCityCommonUI star_choice_city = CUIManager.get_uimanager().get_object(UISTATE.CHOICE_CITY_STARCITY).GetComponent<CChoiceCityCommonUI>();
        if (star_choice_city.gameObject.activeSelf)
        {
            star_choice_city.on_choice_city(block_number);
        }

        CChoiceCityTravel travel_choice_city = CUIManager.get_uimanager().get_object(UISTATE.CHOICE_CITY_FOR_TRAVEL).GetComponent<CChoiceCityTravel>();
        if (travel_choice_city.gameObject.activeSelf)
        {
            travel_choice_city.on_choice_city(block_number);
        }
    }

    IEnumerator hide_focus(string param)
    {
        CUIManager.get_uimanager().hide_focus();
        yield return 0;
    }

    IEnumerator show_reward(string param)
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_TUTORIAL_REWARD, true);
        yield return 0;
    }


    /// <summary>
    /// The dictionary indexer throws for an unmapped type; Awake maps all three EVENT_TYPE values.
    /// </summary>
    public void call(EVENT_TYPE type)
    {
        callback_when_event[type]();
    }


    /// <summary>
    /// Hides the my-info popup only when it is active, leaving the other tutorial popups as they
    /// are.
    /// </summary>
    void hide_all_additional_ui()
    {
        GameObject myinfo_ui = CUIManager.get_uimanager().get_object(UISTATE.POPUP_TUTORIAL_MYINFO);
        if (myinfo_ui.activeSelf)
        {
            CUIManager.get_uimanager().set_visible(UISTATE.POPUP_TUTORIAL_MYINFO, false);
        }
    }
}
