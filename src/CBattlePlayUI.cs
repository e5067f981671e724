/*
 * Turns each battle packet into screen changes by popping its values with CPacketParser in a fixed
 * order, then updating the player slots, opening a popup or sending an answer back as a PLAY_DATA
 * packet. The usual order is room_entered, then on_playerinfo_ack, which sets player_me_index;
 * is_me and every "only for me" branch depend on that value. Popups that wait for the player start
 * a TimeoutRunner job, and each answer path calls stop_all so that the timeout cannot send a
 * second answer. Short notices are hidden by coroutines on the always-active CUIEventManager, and
 * show_for_a_while also holds CPlaydataDispatcher until its popup is hidden again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.ReferenceData;

// 배틀룸 화면 (BATTLE_PLAY_ROOM): 플레이어 슬롯, 주사위 굴리기, 서버가 묻는 선택 팝업들.
// CBattlePlayListener 가 PLAY_DATA 를 여기로 넘긴다. 아래 각 함수의 주석이 서버가 보내는 값의 순서다.
// 선택을 묻는 팝업은 DECISION_TIME 안에 답하지 않으면 그 팝업의 autoselect 가 답한다.
public class CBattlePlayUI : MonoBehaviour
{
    /// <summary>
    /// Seconds a question popup stays open before run_decision_timeout lets the popup answer for
    /// itself.
    /// </summary>
    private readonly float DECISION_TIME = 10.0f;
    /// <summary>
    /// Total seconds for buying action cards in the loading panel; on_choice_actioncard subtracts
    /// the time the server says has already passed.
    /// </summary>
    private readonly float ACTIONCARD_CHOICE_TIME = 10.0f;
    /// <summary>
    /// Seconds that line messages, notify popups, turn alerts and win or lose popups stay on
    /// screen.
    /// </summary>
    private readonly float NOTICE_DURATION = 2.0f;
    /// <summary>
    /// Seconds the rolled total stays visible; PLAY_DATA handling is held for that whole time.
    /// </summary>
    private readonly float ROLL_NUMBER_DURATION = 1.5f;

    /// <summary>
    /// Set by BEGIN_PLAYER_INFO_ACK. Until then it keeps its default of 0, so is_me answers for
    /// player 0.
    /// </summary>
    public byte player_me_index { get; private set; }
    /// <summary>
    /// Indexed by CPlayer.ui_slot_index, not by PlayerIndex. find_ui_slot and slot_of map a player
    /// to its slot.
    /// </summary>
    public CBattlePlayerSlot[] player_slots { get; private set; }
    /// <summary>
    /// One gift button per UI slot. on_touch_gift finds the player by comparing the touched button
    /// with these entries.
    /// </summary>
    private GameObject[] gift_buttons;
    private CPlayerGiftSlot[] gift_slots;

    public CTimeoutRunner TimeoutRunner { get; private set; }
    public CBlockControllerUI BlockControllerUI { get; private set; }
    public CIngameChatUI chat_ui { get; private set; }
    public CMoneyEffectManager money_effect_manager { get; private set; }
    public CSpecialSkillUIManager specialskill_ui_manager { get; private set; }

    public GameObject rolldice_button { get; private set; }
    private GameObject diceskill_button;
    private CIngameRollEffect roll_effect;
    /// <summary>
    /// Dice skill bought in the loading panel. A value of 0 means none, which hides Button_skill.
    /// The skill is spent by the next roll made with it.
    /// </summary>
    private short bought_diceskill_idx;

    private UILabel turn_ui;

    // 플레이어 고르기 (CHOICE_ONE_PLAYER_FOR_*) 중일 때의 후보
    private PLAY_DATA_TYPE choice_player_type;
    /// <summary>
    /// Player indices the server allows to be picked. A slot touch counts as a pick only while its
    /// player is in this list, and the list is emptied once an answer is sent.
    /// </summary>
    private List<byte> choice_player_candidates;

    void Awake()
    {
        // The three arrays have one entry per possible player, so any ui_slot_index below
        // MAX_PLAYER is a valid index.
        player_slots = new CBattlePlayerSlot[CPlayerManager.MAX_PLAYER];
        gift_buttons = new GameObject[CPlayerManager.MAX_PLAYER];
        gift_slots = new CPlayerGiftSlot[CPlayerManager.MAX_PLAYER];
        for (int i = 0; i < CPlayerManager.MAX_PLAYER; ++i)
        {
            // Slot objects are numbered from 1 with two digits: i = 0 looks up "slot_01" and i = 9
            // looks up "slot_10".
            GameObject slot_root = CGameUtility.find_in(gameObject, string.Format("slot_{0:D2}", i + 1));
            player_slots[i] = CGameUtility.find_in(slot_root, "char_slot").AddComponent<CBattlePlayerSlot>();
            // Touching a slot or its gift button runs on_touch_slot or on_touch_gift with the
            // touched object, which is matched back to a player.
            CGameUtility.add_button_event(player_slots[i].gameObject, gameObject, "on_touch_slot");
            gift_buttons[i] = CGameUtility.find_in(slot_root, "Button_gift");
            CGameUtility.add_button_event(gift_buttons[i], gameObject, "on_touch_gift");
            gift_slots[i] = slot_root.AddComponent<CPlayerGiftSlot>();
        }

        TimeoutRunner = gameObject.AddComponent<CTimeoutRunner>();
        BlockControllerUI = gameObject.AddComponent<CBlockControllerUI>();
        money_effect_manager = gameObject.GetComponent<CMoneyEffectManager>();
        specialskill_ui_manager = gameObject.GetComponent<CSpecialSkillUIManager>();
        chat_ui = CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_CHAT).GetComponent<CIngameChatUI>();
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_chat"), gameObject, "on_chat");
        turn_ui = CGameUtility.find_in(gameObject, "num_turn").GetComponent<UILabel>();

        GameObject roll_root = CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_ROLL);
        // The roll popup is a separate UI object. Both roll buttons share one gauge, and the last
        // argument marks the button that rolls with the bought skill.
        roll_effect = CGameUtility.find_in(roll_root, "dice_gauge").AddComponent<CIngameRollEffect>();
        rolldice_button = CGameUtility.find_in(roll_root, "Button_roll");
        rolldice_button.AddComponent<CRollDiceButton>().initialize(this, roll_effect, false);
        diceskill_button = CGameUtility.find_in(roll_root, "Button_skill");
        diceskill_button.AddComponent<CRollDiceButton>().initialize(this, roll_effect, true);

        GameObject usecard_popup = CUIManager.get_uimanager().get_object(UISTATE.CHANCECARD_USING);
        // The keep-card popup's yes and no buttons run methods here, which send the
        // WANTTO_USE_YOUR_KEEPING_CARD answer.
        CGameUtility.add_button_event(CGameUtility.find_in(usecard_popup, "Button_yes"), gameObject, "on_use_keepingcard");
        CGameUtility.add_button_event(CGameUtility.find_in(usecard_popup, "Button_no"), gameObject, "on_no_use_keepingcard");

        // Created empty so that on_touch_slot can call Contains before any choice has been asked.
        choice_player_candidates = new List<byte>();
    }

    // 로딩이 끝나 배틀룸에 들어왔다 (배틀 리스너는 CGameBoardManager.initialize 가 켰다): 플레이어 정보를 청한다.
    // PLAY_DATA: BEGIN_PLAYER_INFO_REQ (서버는 BEGIN_PLAYER_INFO_ACK 로 답한다)
    public void room_entered()
    {
        // Clears a dice skill from an earlier battle. on_buy_diceskill_ack sets it again if one is
        // bought.
        bought_diceskill_idx = 0;
        // Autoplay UI is started before the request is sent, so it is ready when the answer
        // arrives.
        CSingletonMonobehaviour<CAutoplayUIManager>.Instance.begin();

        CPacket packet = CPacket.create(PROTOCOL.PLAY_DATA);
        packet.push(PLAY_DATA_TYPE.BEGIN_PLAYER_INFO_REQ);
        packet.send();
    }

    // BEGIN_PLAYER_INFO_ACK: byte my player_index, byte count,
    //   count × (byte player_index, CPlayer.set_playerinfo: long money, string nickname, string profile_url,
    //            int win_count, long account_gamemoney, string social_user_id, short national_flag_idx)
    public void on_playerinfo_ack(CPacketParser parser)
    {
        // Read first: every later is_me check compares against this value.
        player_me_index = (byte)parser.pop();
        byte count = (byte)parser.pop();
        for (byte i = 0; i < count; ++i)
        {
            // Each entry begins with its player index, and CPlayer.set_playerinfo pops the rest of
            // that entry from the same parser before the next entry is read.
            CPlayer player = CSingleton<CPlayerManager>.Instance.get_player((byte)parser.pop());
            player.set_playerinfo(parser);
        }

        set_visible(true);
        // Every slot is hidden first and then only the slots that have a player are shown, so
        // slots left over from a larger battle stay hidden.
        for (int i = 0; i < player_slots.Length; ++i)
        {
            NGUITools.SetActive(player_slots[i].transform.parent.gameObject, false);
        }
        CSingleton<CPlayerManager>.Instance.get_players().ForEach((CPlayer player) =>
        {
            CBattlePlayerSlot slot = player_slots[player.ui_slot_index];
            NGUITools.SetActive(slot.transform.parent.gameObject, true);
            slot.set_initial_ui();
            slot.refresh(player);
            // You cannot send a gift to yourself, so your own slot's gift button is hidden.
            NGUITools.SetActive(gift_buttons[player.ui_slot_index], !is_me(player.PlayerIndex));
            gift_slots[player.ui_slot_index].clear();
            gift_slots[player.ui_slot_index].refresh_visibility();
            // The detail popups are numbered UISTATE values counted from _01, so the slot with
            // ui_slot_index 2 uses POPUP_INGAME_PLAYER_DETAIL_INFO_01 + 2.
            CUIManager.get_uimanager().get_object((UISTATE)((int)UISTATE.POPUP_INGAME_PLAYER_DETAIL_INFO_01 + player.ui_slot_index))
                .GetComponent<CPopupIngamePlayerInfoUI>().initialize(player.ui_slot_index);
        });
    }

    // BATTLE_START: 값 없음
    public void on_battlestart()
    {
        // The loading screen and main background are hidden only now, so they cover the board
        // until the battle starts.
        CUIManager.get_uimanager().set_visible(UISTATE.BATTLE_LOADING, false);
        CUIManager.get_uimanager().set_visible(UISTATE.MAIN_BG, false);
        show_all_playerinfo_bars();
        show_line_msg("BATTLE_START");
    }

    public void set_visible(bool flag)
    {
        CUIManager.get_uimanager().set_visible(UISTATE.BATTLE_PLAY_ROOM, flag);
    }

    public void show_all_playerinfo_bars()
    {
        // Makes sure the room itself is shown before each player's bar is made visible.
        set_visible(true);
        CSingleton<CPlayerManager>.Instance.get_players().ForEach((CPlayer player) =>
        {
            find_ui_slot(player).set_visible(true);
        });
    }

    public bool is_me(byte player_index)
    {
        return player_index == player_me_index;
    }

    public CBattlePlayerSlot find_ui_slot(CPlayer player)
    {
        return player_slots[player.ui_slot_index];
    }

    private CBattlePlayerSlot slot_of(byte player_index)
    {
        return find_ui_slot(CSingleton<CPlayerManager>.Instance.get_player(player_index));
    }

    // 플레이어 슬롯을 누르면: 플레이어를 고르는 중이면 그 플레이어를 고르고, 아니면 상세 정보를 연다.
    private void on_touch_slot(GameObject slot_obj)
    {
        // The touched object is matched back to its player by comparing each player's slot object.
        CPlayer player = CSingleton<CPlayerManager>.Instance.get_players().Find((CPlayer obj) => find_ui_slot(obj).gameObject == slot_obj);
        // Inside a player choice a touch on a candidate becomes the answer. A touch on anyone
        // else, or a touch outside a choice, opens the detail popup.
        if (choice_player_candidates.Contains(player.PlayerIndex))
        {
            send_choice_player(player.PlayerIndex);
            return;
        }
        CPopupIngamePlayerInfoUI.refresh(player);
    }

    private void on_touch_gift(GameObject button)
    {
        CPlayer player = CSingleton<CPlayerManager>.Instance.get_players().Find((CPlayer obj) => gift_buttons[obj.ui_slot_index] == button);
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_PRESENT, true);
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_PRESENT).GetComponent<CPopupIngameGift>().refresh(player.PlayerIndex);
    }

    // GIVE_BATTLE_GIFT_REQ (to everyone): byte giver, byte target, short battle gift idx, long the giver's game money
    public void on_give_battle_gift(CPacketParser parser)
    {
        byte giver = (byte)parser.pop();
        // The target's UI slot shows the gift's resource, whoever sent it.
        CPlayer target = CSingleton<CPlayerManager>.Instance.get_player((byte)parser.pop());
        short gift_idx = (short)parser.pop();
        long money = (long)parser.pop();
        gift_slots[target.ui_slot_index].set_visible(CSingletonMonobehaviour<CGameReferences>.Instance.ref_battle_gift.Find((RefBattleGift obj) => obj.idx == gift_idx).resource);
        // Only the giver's own money changes here. The old value is read before update_gamemoney,
        // so the effect runs from the old amount to the amount the server sent.
        if (is_me(giver))
        {
            long prev_money = CSingleton<CUserManager>.Instance.Owner.money;
            CSingleton<CUserManager>.Instance.Owner.update_gamemoney(money);
            CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_PRESENT).GetComponent<CPopupIngameGift>().begin_money_effect(prev_money, money, 1.0f);
        }
    }

    private void on_chat()
    {
        chat_ui.show();
    }

    // 배틀룸 화면이 꺼져 있어도(자동 진행, 미니게임) 돌도록 늘 켜져 있는 오브젝트에서 기다린다.
    private void run_later(float delay, CHelper.Func fn)
    {
        CSingletonMonobehaviour<CUIEventManager>.Instance.StartCoroutine(CHelper.waiting_and(delay, fn));
    }

    // 잠시 보여주는 팝업: 보여주는 동안 다음 PLAY_DATA 처리를 미룬다.
    private void show_for_a_while(UISTATE state, float duration)
    {
        // The lock is held until the coroutine hides the popup and unlocks, so later PLAY_DATA
        // cannot change the board under the popup. Every call has to be matched by this one
        // unlock.
        CSingleton<CPlaydataDispatcher>.Instance.lock_on();
        CUIManager.get_uimanager().set_visible(state, true);
        run_later(duration, () =>
        {
            CUIManager.get_uimanager().set_visible(state, false);
            CSingleton<CPlaydataDispatcher>.Instance.unlock();
        });
    }

    // 팝업(state)이 아직 열려 있을 때 시간이 다 되면 그 팝업의 autoselect 가 답한다.
    // autoselect: the popup's method that answers (the island take-over's is run_autoselect)
    public void run_decision_timeout(UISTATE state, PLAY_DATA_TYPE answered_by, string autoselect = "autoselect")
    {
        // The check runs when time is up. If the player has already answered and the popup is
        // closed, nothing is sent. If not, the popup's method named by autoselect is called with
        // SendMessage.
        TimeoutRunner.run(DECISION_TIME, answered_by, () =>
        {
            GameObject popup = CUIManager.get_uimanager().get_object(state);
            if (popup.activeSelf)
            {
                popup.SendMessage(autoselect);
            }
        });
    }

    #region messages
    // 한 줄 알림 (text_id 는 ref_textdatas 의 키)
    public void show_line_msg(string text_id)
    {
        // The popup is shown before its text is set. Its hide runs after NOTICE_DURATION without
        // holding PLAY_DATA.
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_STATUS_MSG, true);
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_STATUS_MSG).GetComponent<CIngameStatusPopup>().show(text_id);
        run_later(NOTICE_DURATION, () =>
        {
            CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_STATUS_MSG, false);
        });
    }

    // SHOW_GAME_STATUS_MSG: byte player_index, GAME_STATUS(byte)
    public void on_show_gamestatus_msg(CPacketParser parser)
    {
        CPlayer player = CSingleton<CPlayerManager>.Instance.get_player((byte)parser.pop());
        // The status byte selects a system message, and that message's text code selects the
        // format string.
        RefSystemMsg refmsg = CSingletonMonobehaviour<CGameReferences>.Instance.ref_system_msg[(GAME_STATUS)(byte)parser.pop()];
        string text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[refmsg.status_text_code].text_format;
        // The player's nickname is put into the format string's {0}.
        CUIManager.get_uimanager().get_object(UISTATE.NOT_USED_POPUP_INGAME_STATUSMSG)
            .GetComponent<CPopupIngameStatusMsg>().show(string.Format(text, player.Nickname));
    }

    public void hide_gamestatus_msg()
    {
        CUIManager.get_uimanager().get_object(UISTATE.NOT_USED_POPUP_INGAME_STATUSMSG).GetComponent<CPopupIngameStatusMsg>().hide();
    }

    // SHOW_NOTIFY_POPUP: byte notify (0 ~ 9: POPUP_INGAME_SYSTEMUI_STARCITY ~ _THEMAPACK), short block_number
    public void on_show_notify_popup(CPacketParser parser)
    {
        // The byte is an offset from the first notify popup, so 3 opens
        // POPUP_INGAME_SYSTEMUI_STARCITY + 3.
        UISTATE state = (UISTATE)((int)UISTATE.POPUP_INGAME_SYSTEMUI_STARCITY + (byte)parser.pop());
        // The popup is filled with the block number before it is shown and timed.
        CPopupIngameSystemUI.show(state, (short)parser.pop());
        show_for_a_while(state, NOTICE_DURATION);
    }

    // PHASE_BEGIN: notice_type 이 0 이 아니면 턴 알림 (1: POPUP_TURN_ALERT_TYPE01, 2: _TYPE02)
    public void on_phase_begin(byte notice_type)
    {
        if (notice_type == 0)
        {
            return;
        }
        show_for_a_while((UISTATE)((int)UISTATE.POPUP_TURN_ALERT_TYPE01 + notice_type - 1), NOTICE_DURATION);
    }

    public void on_update_turninfo(short battle_turn, byte battle_phase)
    {
        update_turn(battle_turn);
    }

    public void update_turn(short turn)
    {
        turn_ui.text = turn.ToString();
    }

    // LINE_MONOPOLY: byte player_index (라인을 독점한 플레이어)
    public void on_linemonopoly(CPacketParser parser)
    {
        CPlayer player = CSingleton<CPlayerManager>.Instance.get_player((byte)parser.pop());
        // The nickname is written into the popup before it is shown.
        CGameUtility.find_in(CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_LINE_MONOPOLY), "slot_user_nickname")
            .GetComponent<UILabel>().text = player.Nickname;
        show_for_a_while(UISTATE.POPUP_INGAME_LINE_MONOPOLY, NOTICE_DURATION);
    }

    // PRE_GAME_RESULT: byte winner player_index (팀전이면 같은 편이 이긴 것)
    public void on_pre_game_result(CPacketParser parser)
    {
        // Any pending question timeout is cancelled and the roll button is closed, so no automatic
        // answer is sent after the game has been decided.
        TimeoutRunner.stop_all();
        show_rollbutton(false);
        byte winner_alliance = CSingleton<CPlayerManager>.Instance.get_player((byte)parser.pop()).AllianceIndex;
        // A win is decided by alliance, not by player, so in a team battle a teammate's win also
        // shows the win popup.
        bool is_win = winner_alliance == CSingleton<CPlayerManager>.Instance.get_player(player_me_index).AllianceIndex;
        show_for_a_while(is_win ? UISTATE.POPUP_INGAME_WIN : UISTATE.POPUP_INGAME_LOSE, NOTICE_DURATION);
    }
    #endregion

    #region players
    public void on_remove_player(byte player_index)
    {
        slot_of(player_index).set_visible(false);
    }

    public void on_insolvency(byte player_index)
    {
        slot_of(player_index).insolvency();
    }

    public void refresh_player_money(byte player_index)
    {
        // Slot money is refreshed by showing it again as money changed. The slot itself reads the
        // new value.
        slot_of(player_index).set_visible_when_money_change(true);
    }

    public void on_update_playermoneyinfo(byte player_index)
    {
        refresh_player_money(player_index);
    }

    public void on_update_playermoneyinfo(byte player_index, float delay)
    {
        // Same refresh, delayed on the always-active coroutine host so that it can wait for an
        // effect to finish.
        run_later(delay, () => { refresh_player_money(player_index); });
    }

    // GIVE_BONUS_MONEY_ON_TREASURE: byte player_index, long bonus money
    public void on_treasure_bonus_money(CPacketParser parser)
    {
        byte player_index = (byte)parser.pop();
        long money = (long)parser.pop();
        // The salary popup is reused to show the treasure bonus for the given player and amount.
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_SALARY, true);
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_SALARY).GetComponent<CPopupIngameSalary>().refresh(player_index, money);
        refresh_player_money(player_index);
    }

    // 세금: is_fund 면 기금으로, alliance_cost 면 같은 편이 함께 낸다.
    public void on_pay_tax(byte player_index, long cost, byte alliance_cost, byte is_fund)
    {
        // is_fund == 1 shows the fund popup. Any other value shows the tax popup, and both show
        // the cost.
        UISTATE state = is_fund == 1 ? UISTATE.POPUP_INGAME_SYSTEMUI_GET_FUND : UISTATE.POPUP_INGAME_SYSTEMUI_TAX;
        CPopupIngameSystemUI.show(state, cost);
        show_for_a_while(state, NOTICE_DURATION);

        byte alliance_index = CSingleton<CPlayerManager>.Instance.get_player(player_index).AllianceIndex;
        CSingleton<CPlayerManager>.Instance.get_players().ForEach((CPlayer player) =>
        {
            // The payer's money is always refreshed. With alliance_cost == 1 every member of the
            // payer's alliance is refreshed as well.
            if (player.PlayerIndex == player_index || (alliance_cost == 1 && player.AllianceIndex == alliance_index))
            {
                refresh_player_money(player.PlayerIndex);
            }
        });
    }

    public void update_skillcooltime(byte player_index, byte cooltime)
    {
        slot_of(player_index).refresh_skillcooltime(cooltime);
    }

    public void on_print_emoticon(byte player_index, short emoticon_item_id)
    {
        slot_of(player_index).show_emoticon(RefEmoticon.find_by_item_id(emoticon_item_id));
    }

    public void change_playerfeeling(byte player_index, FEELING feeling, byte ticktime, PLAYER_FACE_CHANGE_TYPE change_type)
    {
        show_playerface_ui(CSingleton<CPlayerManager>.Instance.get_player(player_index), feeling);
    }

    public void show_playerface_ui(CPlayer player, FEELING feeling)
    {
        // Only HAPPY changes a face here. Any other feeling leaves the current face as it is.
        switch (feeling)
        {
            case FEELING.HAPPY:
                player.change_face(FACE_TYPE.happy);
                break;
        }
    }

    // CHOICE_ONE_PLAYER_FOR_CHANGE_POSITION / _FOR_MOVING: byte n, n × byte player_index (고를 수 있는 플레이어)
    // 답: PLAY_DATA, 받은 것과 같은 PLAY_DATA_TYPE, byte 고른 player_index
    public void on_choice_player(CPacketParser parser, CHOICE_PLAYER_TYPE type)
    {
        // The type that is answered depends on the choice: swapping places sends
        // CHOICE_ONE_PLAYER_FOR_CHANGE_POSITION, and every other type sends
        // CHOICE_ONE_PLAYER_FOR_MOVING.
        choice_player_type = type == CHOICE_PLAYER_TYPE.CHANGE_EACH_OTHER
            ? PLAY_DATA_TYPE.CHOICE_ONE_PLAYER_FOR_CHANGE_POSITION : PLAY_DATA_TYPE.CHOICE_ONE_PLAYER_FOR_MOVING;
        // Candidates from an earlier choice are removed before the new list is read.
        choice_player_candidates.Clear();
        byte count = (byte)parser.pop();
        for (byte i = 0; i < count; ++i)
        {
            choice_player_candidates.Add((byte)parser.pop());
        }
        show_line_msg("CHOICE_PLAYER");
        // When time runs out the first candidate the server listed is sent. If the list is empty,
        // nothing is sent.
        TimeoutRunner.run(DECISION_TIME, choice_player_type, () =>
        {
            if (choice_player_candidates.Count > 0)
            {
                send_choice_player(choice_player_candidates[0]);
            }
        });
    }

    private void send_choice_player(byte player_index)
    {
        // Stopping the timeout and clearing the candidates first means a late touch or the timeout
        // cannot send a second answer.
        TimeoutRunner.stop_all();
        choice_player_candidates.Clear();
        CPacket packet = CPacket.create(PROTOCOL.PLAY_DATA);
        packet.push(choice_player_type);
        packet.push(player_index);
        packet.send();
    }

    // CHOICE_PLAYER_ORDERING_CARD: byte player_count, float duration
    public void on_choice_player_ordering_card(CPacketParser parser)
    {
        byte player_count = (byte)parser.pop();
        // The duration is passed to the turn card popup together with the number of cards to show.
        float duration = (float)parser.pop();
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_TURN_CARD, true);
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_TURN_CARD).GetComponent<CPopupIngameTurnCard>().refresh(player_count, duration);
    }

    // PLAYER_ORDERING_NOTIFY: PLAYER_ORDERING_TYPE(byte), byte player_index, byte slot_index
    //   CARD_CHOSEN: 누군가 카드를 골랐다. RESULT: 먼저 하는 플레이어와 그 카드.
    public void on_player_ordering_notify(CPacketParser parser)
    {
        PLAYER_ORDERING_TYPE type = (PLAYER_ORDERING_TYPE)(byte)parser.pop();
        byte player_index = (byte)parser.pop();
        byte slot_index = (byte)parser.pop();
        CPopupIngameTurnCard popup = CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_TURN_CARD).GetComponent<CPopupIngameTurnCard>();
        // Both kinds go to the same popup. Any other ordering type is ignored.
        switch (type)
        {
            case PLAYER_ORDERING_TYPE.CARD_CHOSEN:
                popup.on_selected(player_index, slot_index);
                break;
            case PLAYER_ORDERING_TYPE.RESULT:
                popup.on_result(player_index, slot_index);
                break;
        }
    }
    #endregion

    #region dice
    public void show_rollbutton(bool flag)
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_ROLL, flag);
        // The skill button is shown only while the roll popup is open and a dice skill has been
        // bought.
        NGUITools.SetActive(diceskill_button, flag && bought_diceskill_idx != 0);
        // The gauge effect is hidden each time the popup is shown or hidden, so a new turn starts
        // with a clean gauge.
        roll_effect.hide_gauge_effect();

        // 개발용 고정 주사위
        if (Application.platform != RuntimePlatform.Android)
        {
            // On platforms other than Android the dice picker is closed and its button follows the
            // roll popup.
            CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_CHEAT_DICES, false);
            CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_CHEAT_BUTTON, flag);
            CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_CHEAT_BUTTON).GetComponent<CCheatButtonUI>().refresh();
        }
    }

    public void show_dice_gauge_background()
    {
        roll_effect.show_only_background();
    }

    public byte get_dice_gauge_percentage()
    {
        return roll_effect.get_percentage();
    }

    // ALLOWED_ROLL_DICE, ALLOWED_ESCAPEDICE: byte player_index, float time_limit
    public void show_dice(CPacketParser parser)
    {
        byte player_index = (byte)parser.pop();
        float time_limit = (float)parser.pop();

        // Every slot is turned off and then only the rolling player's slot is turned on, so one
        // slot is lit at a time.
        CSingleton<CPlayerManager>.Instance.get_players().ForEach((CPlayer player) => { find_ui_slot(player).turn_off(); });
        slot_of(player_index).turn_on();

        // Other players' turns only move the highlight. The roll popup and its timeout are for the
        // owner only.
        if (!is_me(player_index))
        {
            return;
        }

        show_rollbutton(true);
        // When the server's time limit runs out, a roll without the skill is made, but only if the
        // roll popup is still open. An earlier manual roll has already closed it.
        TimeoutRunner.run(time_limit, PLAY_DATA_TYPE.ROLL_DICE_NOTIFY, () =>
        {
            if (CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_ROLL).activeSelf)
            {
                roll_dice_now(false);
            }
        });
    }

    // 굴리기 버튼: PLAY_DATA ROLL_DICE_REQ (CBattlePlaydataSender.roll_dice_req)
    public void roll_dice_now(bool use_skill)
    {
        // A roll with the skill sends the bought skill index. Any other roll sends 0.
        short skill_idx = use_skill ? bought_diceskill_idx : (short)0;
        // The gauge value is read before show_rollbutton(false), which hides the gauge effect.
        byte percentage = roll_effect.get_percentage();
        if (use_skill)
        {
            // The bought skill is cleared so it can be used only once, and its button stays hidden
            // from then on.
            bought_diceskill_idx = 0;
        }

        TimeoutRunner.stop_all();
        show_rollbutton(false);
        CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.roll_dice_req(skill_idx, percentage);
    }

    // ROLL_DICE_NOTIFY: byte player_index, byte n, n × short dice number, short refdice_skill_idx,
    //   byte is_use_skill, byte normal_control, byte accuracy_control
    public void roll_dice(CPacketParser parser)
    {
        CPlayer player = CSingleton<CPlayerManager>.Instance.get_player((byte)parser.pop());
        byte count = (byte)parser.pop();
        List<short> numbers = new List<short>();
        for (byte i = 0; i < count; ++i)
        {
            numbers.Add((short)parser.pop());
        }
        short refdice_skill_idx = (short)parser.pop();
        byte is_use_skill = (byte)parser.pop();
        byte normal_control = (byte)parser.pop();
        byte accuracy_control = (byte)parser.pop();

        // The total is the sum of all dice. It counts as a double only with exactly two dice
        // showing the same number: 3 and 3 gives 6 and a double, and 2, 5 gives 7 without one.
        short sum = 0;
        numbers.ForEach((short number) => { sum += number; });
        bool is_double = numbers.Count == 2 && numbers[0] == numbers[1];

        // The physical dice for the player's box are rolled with the server's numbers, so the
        // numbers shown always match what the server decided.
        CSingletonMonobehaviour<CDiceManager>.Instance.roll(player.StrongboxIndex, player.Refdice.group_id, numbers);
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_ROLL_NUM).GetComponent<CRollNumberUI>()
            .show(sum, is_double, refdice_skill_idx, is_use_skill, normal_control, accuracy_control);
        show_for_a_while(UISTATE.POPUP_INGAME_ROLL_NUM, ROLL_NUMBER_DURATION);
    }
    #endregion

    #region cities
    // ARRIVED_EMPTY_CITY, BUILD_MORE_OBJECTS: byte player_index, short block_number, byte is_impulse,
    //   float stat_discount_ratio, float actioncard_discount_ratio,
    //   byte n, n × (byte is_built, long buy_cost, long tollcost)  (건물 단계별, 할인이 적용된 값)
    // 답: CBattlePlaydataSender.send_buycity_req / send_cancel_buycity_req, 서버는 BUY_CITY_ACK 로 끝낸다.
    public void on_arrived_emptycity(CPacketParser parser)
    {
        show_buy_popup(parser);
    }

    public void on_build_moreobjects(CPacketParser parser)
    {
        show_buy_popup(parser);
    }

    private void show_buy_popup(CPacketParser parser)
    {
        // All values, including the per-level cost table, are popped in packet order before the
        // is_me check.
        byte player_index = (byte)parser.pop();
        RefBlock block = CSingletonMonobehaviour<CGameBoardManager>.Instance.find_block(LOAD_TYPE.main, (short)parser.pop());
        bool is_impulse = (byte)parser.pop() == 1;
        float stat_discount_ratio = (float)parser.pop();
        float actioncard_discount_ratio = (float)parser.pop();
        byte count = (byte)parser.pop();
        List<byte> built = new List<byte>();
        List<long> buy_costs = new List<long>();
        List<long> tollcosts = new List<long>();
        for (byte i = 0; i < count; ++i)
        {
            built.Add((byte)parser.pop());
            buy_costs.Add((long)parser.pop());
            tollcosts.Add((long)parser.pop());
        }

        if (!is_me(player_index))
        {
            return;
        }

        long money = CSingleton<CPlayerManager>.Instance.get_player(player_index).get_moneymanager().Money;
        // An island opens the island popup with only the first level's buy cost and toll.
        if (block.feature_type == FEATURE.Island)
        {
            CUIManager.get_uimanager().get_object(UISTATE.POPUP_BUY_ISLAND).GetComponent<CPopupIngameBuyIsland>().refresh(buy_costs[0], tollcosts[0]);
            run_decision_timeout(UISTATE.POPUP_BUY_ISLAND, PLAY_DATA_TYPE.BUY_CITY_ACK);
            return;
        }

        // A city gets the full per-level table, the owner's money, the discounts and the credit
        // card, so the popup can show which levels can be afforded.
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_BUY_CITY).GetComponent<CPopupBuyCity>()
            .show_buying(block, built, buy_costs, tollcosts, money, stat_discount_ratio, actioncard_discount_ratio, is_impulse,
                CSingleton<CPlayerManager>.Instance.get_player(player_index).creditcard);
        run_decision_timeout(UISTATE.POPUP_BUY_CITY, PLAY_DATA_TYPE.BUY_CITY_ACK);
    }

    // BUY_CITY_ACK: int ERROR_CODE (사기 / 안 사기 / 스타시티 답의 결과)
    public void on_buycity_ack(CPacketParser parser)
    {
        ERROR_CODE result = (ERROR_CODE)(int)parser.pop();
        // Both buy popups are closed because either one may have been open. Only NOT_ENOUGH_MONEY
        // shows a message, and every other result just closes them.
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_BUY_CITY, false);
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_BUY_ISLAND, false);
        if (result == ERROR_CODE.NOT_ENOUGH_MONEY)
        {
            show_line_msg("NOT_ENOUGH_MONEY");
        }
    }

    public void on_bought_city(byte player_index, short city_number)
    {
        refresh_player_money(player_index);
    }

    // ARRIVED_OTHERPLAYER_CITY: byte player_index (내는 사람), short block_number, long tollcost
    // 내가 냈으면 보여준 뒤 PLAY_DATA FINISHED_PAY_TOLLCOST 로 알린다.
    public void on_arrived_otherplayer_city(CPacketParser parser)
    {
        byte player_index = (byte)parser.pop();
        short block_number = (short)parser.pop();
        long tollcost = (long)parser.pop();

        // The pay popup is filled by two calls: first with the block number as a short, then with
        // the toll as a long.
        CPopupIngameSystemUI.show(UISTATE.POPUP_PAY_CITY, block_number);
        CPopupIngameSystemUI.show(UISTATE.POPUP_PAY_CITY, tollcost);
        // After the notice the popup is hidden, and only the payer reports that the toll has been
        // paid, so the server gets a single report.
        run_later(NOTICE_DURATION, () =>
        {
            CUIManager.get_uimanager().set_visible(UISTATE.POPUP_PAY_CITY, false);
            if (is_me(player_index))
            {
                CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_finished_pay_tollcost();
            }
        });
    }

    // CHOICE_CITY / FOR_TOLLCOST: long money to pay, float sale option ratio
    public void on_sell_yourcities(CPacketParser parser)
    {
        long money_to_pay = (long)parser.pop();
        float option_ratio = (float)parser.pop();
        // The sell popup gets the owner's player, the amount still owed and the sale ratio. Its
        // autoselect answers if time runs out.
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_SELL_CITY).GetComponent<CSellCityUI>()
            .show(CSingleton<CPlayerManager>.Instance.get_player(player_me_index), money_to_pay, option_ratio);
        run_decision_timeout(UISTATE.POPUP_SELL_CITY, PLAY_DATA_TYPE.UPDATE_PLAYER_CITIES_TO_REMOVE);
    }

    // 도시 고르기의 후보: byte n, n × short block_number
    private List<short> parse_candidates(CPacketParser parser)
    {
        List<short> blocks = new List<short>();
        byte count = (byte)parser.pop();
        for (byte i = 0; i < count; ++i)
        {
            blocks.Add((short)parser.pop());
        }
        return blocks;
    }

    // 도시 고르기 UI(state)를 연다. 답은 CChoiceCityCommonUI 가 보낸다.
    private void choice_city(UISTATE state, CHOICE_CITY_TYPE type, List<short> candidates)
    {
        // Every city choice uses the same CChoiceCityCommonUI, opened on a different UI state. The
        // timeout is tied to the CHOICE_CITY answer.
        CUIManager.get_uimanager().get_object(state).GetComponent<CChoiceCityCommonUI>().open(state, type, candidates);
        run_decision_timeout(state, PLAY_DATA_TYPE.CHOICE_CITY);
    }

    // FOR_CHANCECARD: 후보 (parse_candidates)
    public void on_choicecity_for_gamecard(CHOICE_CITY_TYPE type, CPacketParser parser)
    {
        choice_city(UISTATE.CHOICE_CITY_GAMECARD, type, parse_candidates(parser));
    }

    // FOR_TAX: (listener) byte my_alliance_index, long assets, float tax_rate, 그리고 후보 (parse_candidates)
    public void on_choicecity_for_tax(byte my_alliance_index, long assets, float tax_rate, CPacketParser parser)
    {
        // The tax shown is assets times the rate, cut to a whole number by the cast: assets
        // 1,000,000 at 0.1 shows 100,000.
        CPopupIngameSystemUI.show(UISTATE.POPUP_INGAME_SYSTEMUI_TAX, (long)(assets * tax_rate));
        // The tax notice holds PLAY_DATA for its duration while the force-sell choice opens at the
        // same time.
        show_for_a_while(UISTATE.POPUP_INGAME_SYSTEMUI_TAX, NOTICE_DURATION);
        choice_city(UISTATE.CHOICE_CITY_FORCE_SELL, CHOICE_CITY_TYPE.FOR_TAX, parse_candidates(parser));
    }

    // FOR_TRAVEL: 값 없음. 지금 있는 곳을 빼고 어디든 고른다.
    public void on_choicecity_for_travel()
    {
        // The candidates are every main-layer block of the current map except the block the owner
        // stands on.
        short current = (short)CSingleton<CPlayerManager>.Instance.get_player(player_me_index).GetComponent<CPlayerMover>().CurrentCell;
        List<short> blocks = new List<short>();
        board_blocks().ForEach((RefBlock block) =>
        {
            if (block.number != current)
            {
                blocks.Add(block.number);
            }
        });
        choice_city(UISTATE.CHOICE_CITY_FOR_TRAVEL, CHOICE_CITY_TYPE.FOR_TRAVEL, blocks);
    }

    // FOR_SKILL_MOVE_RANGE: (listener) 지금 자리에서 vector_x ~ vector_y 칸 앞의 블록들
    public void on_choicecity_for_skillmove(short vector_x, short vector_y)
    {
        int current = CSingleton<CPlayerManager>.Instance.get_player(player_me_index).GetComponent<CPlayerMover>().CurrentCell;
        int block_count = board_blocks().Count;
        List<short> blocks = new List<short>();
        // Steps run from vector_x to vector_y inclusive and wrap past the last block: at cell 30
        // on a 32-block board, steps 1 to 3 give blocks 31, 0 and 1.
        for (int step = vector_x; step <= vector_y; ++step)
        {
            blocks.Add((short)((current + step) % block_count));
        }
        choice_city(UISTATE.CHOICE_CITY_FOR_SKILLMOVE, CHOICE_CITY_TYPE.FOR_SKILL_MOVE_RANGE, blocks);
    }

    // FOR_SKILL_TOLLCOST, FOR_SKILL_CHANGE_BUILDING: (listener) 후보 블록
    public void on_choicecity_for_skilltollcost(List<RefBlock> blocks, CHOICE_CITY_TYPE type)
    {
        // The blocks are turned into block numbers because the choice UI works with numbers.
        choice_city(UISTATE.CHOICE_CITY_FOR_SKILLTOLLCOST, type, blocks.ConvertAll((RefBlock block) => block.number));
    }

    // FOR_SKILL_TYPHOON, FOR_SKILL_BUILDING, FOR_SKILL_GATEDESTROY: (listener) 후보 블록
    public void on_choicecity_for_skills(List<RefBlock> blocks, CHOICE_CITY_TYPE type)
    {
        choice_city(UISTATE.CHOICE_CITY_CHANGE, type, blocks.ConvertAll((RefBlock block) => block.number));
    }

    // FOR_CANNON: 후보 (parse_candidates)
    public void on_choicecity_for_cannon(CPacketParser parser)
    {
        choice_city(UISTATE.POPUP_INGAME_CANNON_CONFIRM, CHOICE_CITY_TYPE.FOR_CANNON, parse_candidates(parser));
    }

    // 그 밖의 도시 고르기: 후보 (parse_candidates)
    public void on_choicecity_for_common(CPacketParser parser, CHOICE_CITY_TYPE type)
    {
        choice_city(UISTATE.CHOICE_CITY_STARCITY, type, parse_candidates(parser));
    }

    private List<RefBlock> board_blocks()
    {
        // The main-layer blocks of the board whose map code matches the current battle grade.
        string map_code = CSingletonMonobehaviour<CGameBoardManager>.Instance.battle_grade.map_code;
        return CSingletonMonobehaviour<CGameReferences>.Instance.dataset_by_mapstyle[map_code].block_datas.ref_blocks[LOAD_TYPE.main];
    }
    #endregion

    #region cards and skills
    public void show_spellcard_info(short chance_card_id)
    {
        string map_code = CSingletonMonobehaviour<CGameBoardManager>.Instance.battle_grade.map_code;
        // Chance cards are looked up in the card set of the current map, by the same map code
        // lookup used for the board.
        RefChanceCard refcard = CSingletonMonobehaviour<CGameReferences>.Instance.dataset_by_mapstyle[map_code].ref_chancecards[chance_card_id];
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_SPELLCARD, true);
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_SPELLCARD).GetComponent<CSpellcardInfo>().show(refcard);
    }

    // CHANCECARD_RESULT: byte player_index (카드의 결과가 적용된 플레이어)
    public void on_result_chancecard(CPacketParser parser)
    {
        byte player_index = (byte)parser.pop();
        // The spell card popup is closed when the result arrives, and the affected player's money
        // is refreshed.
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_SPELLCARD, false);
        refresh_player_money(player_index);
    }

    // UPDATE_CARDLIST: byte player_index (가진 카드가 바뀐 플레이어)
    public void on_update_cardinfo(CPacketParser parser)
    {
        CPlayer player = CSingleton<CPlayerManager>.Instance.get_player((byte)parser.pop());
        // The slot redraws its card row from that player's CPlayerCardManager.
        find_ui_slot(player).refresh_cardslot(player.GetComponent<CPlayerCardManager>());
    }

    // 찬스카드를 간직할지 묻는다. 답은 CAskGamecardUI 가 보낸다 (서버는 UPDATE_CARDLIST 로 끝낸다).
    public void on_ask_keepingcard(short chance_card_id)
    {
        string map_code = CSingletonMonobehaviour<CGameBoardManager>.Instance.battle_grade.map_code;
        RefChanceCard refcard = CSingletonMonobehaviour<CGameReferences>.Instance.dataset_by_mapstyle[map_code].ref_chancecards[chance_card_id];
        CUIManager.get_uimanager().get_object(UISTATE.CHANCECARD_SAVE).GetComponent<CAskGamecardUI>().show_keeping_ui(refcard);
        // If the save popup is still open when time runs out, its autoselect answers.
        run_decision_timeout(UISTATE.CHANCECARD_SAVE, PLAY_DATA_TYPE.UPDATE_CARDLIST);
    }

    // 간직한 카드를 지금 쓸지 묻는다 (CHANCECARD_USING).
    // 답: PLAY_DATA, WANTTO_USE_YOUR_KEEPING_CARD, byte 1(쓴다) / 0 (서버는 CHANCECARD_RESULT 로 끝낸다)
    public void on_ask_usekeepingcard(short chance_card_id, long requirement_money, short option_count)
    {
        string map_code = CSingletonMonobehaviour<CGameBoardManager>.Instance.battle_grade.map_code;
        RefChanceCard refcard = CSingletonMonobehaviour<CGameReferences>.Instance.dataset_by_mapstyle[map_code].ref_chancecards[chance_card_id];
        GameObject popup = CUIManager.get_uimanager().get_object(UISTATE.CHANCECARD_USING);
        CGameUtility.find_in(popup, "spellcard_name").GetComponent<UILabel>().text = refcard.card_name;
        CGameUtility.find_in(popup, "spellcard_detail").GetComponent<UILabel>().text = refcard.desc;
        // The required money is shown with thousands separators. The option count is shown as a
        // plain number.
        CGameUtility.find_in(popup, "cash_num").GetComponent<UILabel>().text = CGameUtility.convert_to_comma(requirement_money);
        CGameUtility.find_in(popup, "num_count").GetComponent<UILabel>().text = option_count.ToString();
        CUIManager.get_uimanager().set_visible(UISTATE.CHANCECARD_USING, true);

        // If the popup is still open when time runs out, the card is declined by sending 0.
        TimeoutRunner.run(DECISION_TIME, PLAY_DATA_TYPE.CHANCECARD_RESULT, () =>
        {
            if (popup.activeSelf)
            {
                on_no_use_keepingcard();
            }
        });
    }

    private void on_use_keepingcard()
    {
        send_use_keepingcard(1);
    }

    private void on_no_use_keepingcard()
    {
        send_use_keepingcard(0);
    }

    private void send_use_keepingcard(byte use)
    {
        // The timeout is stopped and the popup closed before the packet is sent, so a touch and
        // the timeout cannot both answer.
        TimeoutRunner.stop_all();
        CUIManager.get_uimanager().set_visible(UISTATE.CHANCECARD_USING, false);
        CPacket packet = CPacket.create(PROTOCOL.PLAY_DATA);
        packet.push(PLAY_DATA_TYPE.WANTTO_USE_YOUR_KEEPING_CARD);
        packet.push(use);
        packet.send();
    }

    // 로딩 화면의 준비 패널에서 액션카드 두 장과 주사위 스킬을 산다.
    public void on_choice_actioncard(float spent_time, List<long> prices)
    {
        // The card panel belongs to the loading screen's CBattleMatchingUI, not to this room.
        CBattleMatchingCardPanelUI card_panel = CUIManager.get_uimanager().get_object(UISTATE.BATTLE_LOADING).GetComponent<CBattleMatchingUI>().card_panel;
        NGUITools.SetActive(card_panel.gameObject, true);
        // The panel gets only the time left: spent_time 3.5 gives 10.0 - 3.5 = 6.5 seconds.
        card_panel.refresh_ready(ACTIONCARD_CHOICE_TIME - spent_time, prices);
    }

    // BUY_ACTIONCARD_ACK: byte slot_index, short card_id, long my game money
    public void on_buyactioncard_ack(CPacketParser parser)
    {
        byte slot_index = (byte)parser.pop();
        short card_id = (short)parser.pop();
        // The money value in the packet replaces the owner's game money before the panel shows the
        // bought card.
        CSingleton<CUserManager>.Instance.Owner.update_gamemoney((long)parser.pop());
        CUIManager.get_uimanager().get_object(UISTATE.BATTLE_LOADING).GetComponent<CBattleMatchingUI>().card_panel.on_buy_actioncard_ack(slot_index, card_id);
    }

    // BUY_DICESKILL_ACK: short refdice_skill_idx, long my game money
    public void on_buy_diceskill_ack(CPacketParser parser)
    {
        // The bought skill is stored here so that the roll popup can show the skill button and
        // send the skill with the next roll.
        bought_diceskill_idx = (short)parser.pop();
        CSingleton<CUserManager>.Instance.Owner.update_gamemoney((long)parser.pop());
        CUIManager.get_uimanager().get_object(UISTATE.BATTLE_LOADING).GetComponent<CBattleMatchingUI>().card_panel.on_diceskill_bought(bought_diceskill_idx);
    }

    // ACTIONCARD_RESULT, REFRESH_PLAYER_ACTIONCARD_LIST: byte player count,
    //   count × (byte player_index, byte n, n × short actioncard id)
    public void on_actioncard_choice_result(CPacketParser parser)
    {
        // Each entry has its own card count, so entries must be read one after another in order.
        byte count = (byte)parser.pop();
        for (byte i = 0; i < count; ++i)
        {
            CBattlePlayerSlot slot = slot_of((byte)parser.pop());
            byte card_count = (byte)parser.pop();
            List<short> cards = new List<short>();
            for (byte n = 0; n < card_count; ++n)
            {
                cards.Add((short)parser.pop());
            }
            slot.show_actioncard_choice_result(cards);
        }
    }

    public void refresh_player_actioncards(CPacketParser parser)
    {
        // REFRESH_PLAYER_ACTIONCARD_LIST has the same layout as the choice result and is read the
        // same way.
        on_actioncard_choice_result(parser);
    }

    // UPDATE_PLAYER_ACTIONCARD: byte player_index, short used actioncard id
    public void on_remove_player_actioncard(CPacketParser parser)
    {
        CBattlePlayerSlot slot = slot_of((byte)parser.pop());
        // The removed card is the id that follows the player index in the packet.
        slot.remove_actioncard((short)parser.pop());
    }

    // 액션카드를 지금 쓸지 묻는다. 답은 CPopupIngameAskActioncard 가 보낸다 (서버는 USE_ACTIONCARD_NOTIFY 로 끝낸다).
    public void on_ask_actioncard(short actioncard_id, byte requirement_option, short option_item_type, long requirement_money)
    {
        RefActionCard refcard = CSingletonMonobehaviour<CGameReferences>.Instance.ref_actioncards[actioncard_id];
        // The card name is passed along with the reference card and the required money.
        CPopupIngameAskActioncard.show_using_ui(refcard, requirement_money, refcard.card_name, UISTATE.POPUP_INGAME_ASK_ACTIONCARD);
        run_decision_timeout(UISTATE.POPUP_INGAME_ASK_ACTIONCARD, PLAY_DATA_TYPE.USE_ACTIONCARD_NOTIFY);
    }

    // 액티브 스킬을 쓸지 묻는다 (skill_blocks: 스킬이 닿는 블록). 답은 CPopupIngameUserInputUI 가 보낸다.
    public void on_choice_playerskill(short skill_item_index, List<short> skill_blocks)
    {
        CPlayer me = CSingleton<CPlayerManager>.Instance.get_player(player_me_index);
        // The blocks the skill reaches are lit on the board before the question popup opens.
        CSingletonMonobehaviour<CGameBoardManager>.Instance.set_cities_to_brightly(skill_blocks.ConvertAll((short number) =>
            CSingletonMonobehaviour<CGameBoardManager>.Instance.find_block(LOAD_TYPE.main, number)));

        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_USER_INPUT, true);
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_USER_INPUT).GetComponent<CPopupIngameUserInputUI>()
            .show_ui(RefSkill.find_skill(me.character), me);
        // If the input popup is still open when time runs out, its autoselect answers.
        run_decision_timeout(UISTATE.POPUP_INGAME_USER_INPUT, PLAY_DATA_TYPE.USE_ACTIVE_SKILL_ACK);
    }

    public void on_use_activeskill_ack(ERROR_CODE result)
    {
        // A failed skill use only shows a message. A successful use changes nothing here.
        if (result != ERROR_CODE.SUCCESS)
        {
            show_line_msg("SKILL_USE_FAILED");
        }
    }
    #endregion
}
