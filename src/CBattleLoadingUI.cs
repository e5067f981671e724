/*
 * Builds a battle room from a server packet. start_loading returns pooled characters and runs a
 * coroutine that reads the room header and then each player's data. The coroutine fills the
 * matching loading slots, creates the players, loads the board and initializes the board manager.
 * Finally it tells the play UI the room was entered. Every value is popped positionally, so the
 * read order must match the packet layout exactly. Each later stage adds a timestamped entry to
 * loading_msg and yields one frame before running.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using BATTLE_STYLE = MarbleGameServer.Enums.SELECTABLES.BATTLE_STYLE;
using ROOM_MODE = MarbleGameServer.Enums.SELECTABLES.ROOM_MODE;

using DataType = System.Collections.Generic.Dictionary<byte, object>;


// 배틀 대기실 로딩 UI
public class CBattleLoadingUI : MonoBehaviour
{
    /// <summary>
    /// Timestamped progress log with one entry per loading stage; it is appended to here and never
    /// cleared.
    /// </summary>
    private List<string> loading_msg;


    private void Awake()
    {
        this.loading_msg = new List<string>();
    }

    /// <summary>
    /// Must run before start_loading, because the coroutine indexes scrolllist.ActiveItemSlots by
    /// player_index.
    /// </summary>
    public void initialize(CScrollListMaker scrolllist)
    {
        this.scrolllist = scrolllist;
    }

    public void hide()
    {
    }

    private CScrollListMaker scrolllist;


    private IEnumerator loading_async(DataType data)
    {
        CPacketParser parser = CPacketParser.create(data);

        ROOM_MODE mode = (ROOM_MODE)(byte)parser.pop();
        BATTLE_STYLE style = (BATTLE_STYLE)(byte)parser.pop();
        byte battle_grade_id = (byte)parser.pop();

        // The grade is applied as soon as it is read, before people_type is popped and passed to
        // set_battlestyle with mode and style.
        CSingletonMonobehaviour<CGameBoardManager>.Instance.change_battlegrade(battle_grade_id);
        BATTLE_PEOPLE_TYPE people_type = (BATTLE_PEOPLE_TYPE)(byte)parser.pop();

        CSingletonMonobehaviour<CGameBoardManager>.Instance.set_battlestyle(mode, style, people_type);

        CSingletonMonobehaviour<CPacketSniffer>.Instance.reset();

        // Tutorial state is reset only for tutorial rooms.
        if (mode == ROOM_MODE.TUTORIAL)
        {
            CSingletonMonobehaviour<CTutorialManager>.Instance.reset();
        }

        // 배틀로딩 UI - 지도 타이틀 바꾸기
        MarbleGameServer.ReferenceData.RefBattleGrade refgrade = MarbleGameServer.ReferenceData.RefBattleGrade.find_battlegrade_by_grade_id(battle_grade_id);
        this.gameObject.GetComponent<CBattleMatchingUI>().set_room_default_info(refgrade, people_type);

        byte player_count = (byte)parser.pop();

        // The count sets capacity only; slots is filled in packet order, which need not match
        // player_index.
        List<CPlayerSlot> slots = new List<CPlayerSlot>(player_count);

        for (byte i = 0; i < player_count; ++i)
        {
            PLAYER_SLOT_STATE state = (PLAYER_SLOT_STATE)(byte)parser.pop();

            byte player_index = (byte)parser.pop();

            string user_nickname = (string)parser.pop();
            string profile_image_url = (string)parser.pop();

            byte strongbox_index = (byte)parser.pop();   // 금고 연출에 선택되는 연동용 UI
            byte alliance_index = (byte)parser.pop();

            short refchar_id = (short)parser.pop();
            short refdiceitem_id = (short)parser.pop();

            // starcard
            byte has_starcard = (byte)parser.pop();
            MarbleGameServer.BattlePlay.CreditCard.CCreditCard card = null;
            // Card data follows in the packet only when the flag is 1; any other value leaves card
            // null and reads nothing for it.
            if (has_starcard == 1)
            {
                card = CSingleton<MarbleGameServer.BattlePlay.CreditCard.CCreditCardUtil>.Instance.pop_creditcardinfo(parser);
            }

            // 게임 머니. 아는 사람에게만 보여야하지 않을까? 뭐..
            // 서버에서 안보내도 상관없을텐데..
            long account_money = (long)parser.pop();
            short national_flag_idx = (short)parser.pop();

            MarbleGameServer.Character.CCharacter character = MarbleGameServer.Character.CCharacter.pop_character_info(parser);

            MarbleGameServer.Dice.CUserDice dice = MarbleGameServer.Dice.CUserDice.pop_diceinfo(parser);
            MarbleGameServer.Character.CCharacterStat dice_stat = MarbleGameServer.Character.CCharacterStat.pop_stat(parser);

            // Special skills are read after the stat block, and then the jewel stats are applied
            // to the dice.
            dice.overwrite_ingame_player_specialskills(parser);
            dice.overwrite_jewel_stats(dice_stat);

            Debug.Log("scroll count " + scrolllist.ActiveItemSlots.Count);
            Debug.Log("player index " + player_index);

            CPlayerSlot data_slot = new CPlayerSlot(state, 
                refchar_id, refdiceitem_id, player_index, strongbox_index, alliance_index, card, character, dice);
            slots.Add(data_slot);

            // The UI slot is chosen by player_index rather than loop order, so player 3 fills
            // ActiveItemSlots[3] even if it arrives first.
            CPlayerLoadingSlot slot = scrolllist.ActiveItemSlots[player_index].GetComponent<CPlayerLoadingSlot>();
            slot.set_visible(true);
            slot.set_playerinfo(
                CSingletonMonobehaviour<CGameReferences>.Instance.ref_items[refchar_id],
                user_nickname,
                card, 
                profile_image_url, 
                player_index, 
                alliance_index,
                account_money,
                national_flag_idx,
                data_slot.character,
                dice,
                true);
            // Marks the slot as occupied, hiding its matching and searching tooltips.
            slot.set_blank(false, people_type);
        }

        // The parser is released once all player data has been read, before the frame-by-frame
        // stages begin.
        parser.destroy();

        loading_msg.Add(System.DateTime.Now.ToString() + ", " + this.INSTANTIATE_CHARACTER);
        yield return 0;
        // Characters are returned to the pool again right before set_players rebuilds them from
        // slots.
        CSingletonMonobehaviour<CCharacterViewManager>.Instance.return_all_players_to_pool();
        CSingleton<CPlayerManager>.Instance.show_pool_state();
        // Waits for every player to be set before the board is loaded.
        yield return this.StartCoroutine(CSingleton<CPlayerManager>.Instance.set_players(slots));

        // seek에서 순서를 유연하게 처리했던 코드를 보면
        // ui를 정리한 뒤 보드를 생성하고 인원을 만드는 게 맞는 것 같다.
        loading_msg.Add(System.DateTime.Now.ToString() + ", " + this.LOADING_BOARD);
        yield return 0;
        // Uses the map code of the grade read from the packet and is awaited before the board
        // manager initializes.
        yield return this.StartCoroutine(CResourceLoader.get_loader().load_board(refgrade.map_code));

        loading_msg.Add(System.DateTime.Now.ToString() + ", " + this.LOADING_INITIALIZE);
        yield return 0;
        // load_everytime follows initialize directly, so both have run before room_entered is
        // called.
        CSingletonMonobehaviour<CGameBoardManager>.Instance.initialize();

        // 흠..피치 못사하게 여기서도 해준다.
        CSingletonMonobehaviour<CGameBoardManager>.Instance.load_everytime();

        loading_msg.Add(System.DateTime.Now.ToString() + ", end.");
        yield return 0;

        CSingletonMonobehaviour<CGameBoardManager>.Instance.get_playui().room_entered();
    }

    public void start_loading(DataType data)
    {
        CSingletonMonobehaviour<CCharacterViewManager>.Instance.return_all_players_to_pool();
        CSingleton<CPlayerManager>.Instance.show_pool_state();
        this.StartCoroutine(this.loading_async(data));
    }

    #region variable's
    // loading on nomal battle room
    private readonly string LOADING_BOARD = "Board...";
    private readonly string INSTANTIATE_CHARACTER = "Make player...";
    private readonly string LOADING_INITIALIZE = "Initialize...";
    #endregion
}
