using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.ReferenceData;

using DataType = System.Collections.Generic.Dictionary<byte, object>;

// 배틀 대기실 / 로딩 화면 (BATTLE_LOADING, CBattleLoadingUI 와 같은 오브젝트)
// - 대기실: 방 정보와 빈 슬롯(매칭 중), 기다리는 동안의 패널
// - 로딩: 플레이어 슬롯을 채우고(CBattleLoadingUI), 다른 플레이어를 기다리는 동안 액션카드 / 주사위 스킬을 산다.
public class CBattleMatchingUI : MonoBehaviour
{
    private CBattleLoadingUI loading_ui;
    private CScrollListMaker scrolllist;
    private UILabel title_ui;
    private UISprite map_img;
    private RefBattleGrade waiting_grade;

    public CBattleMatchingCardPanelUI card_panel { get; private set; }

    void Awake()
    {
        loading_ui = gameObject.GetComponent<CBattleLoadingUI>();

        UIGrid grid = CGameUtility.find_in(gameObject, "Grid_player").GetComponent<UIGrid>();
        scrolllist = gameObject.AddComponent<CScrollListMaker>();
        // Every slot cloned from the player_slot template gets a CPlayerLoadingSlot, which
        // set_room_default_info and the loading UI rely on.
        scrolllist.initialize(grid, CGameUtility.find_in(grid.gameObject, "player_slot"), (GameObject obj) =>
        {
            obj.AddComponent<CPlayerLoadingSlot>();
        });
        // The loading UI fills these same slots, so it gets the list only after the list is
        // initialized.
        loading_ui.initialize(scrolllist);

        title_ui = CGameUtility.find_in(gameObject, "text_title").GetComponent<UILabel>();
        map_img = CGameUtility.find_in(gameObject, "img_map").GetComponent<UISprite>();
        card_panel = CGameUtility.find_in(gameObject, "card_panel").AddComponent<CBattleMatchingCardPanelUI>();
    }

    // ENTER_MULTIPLAYMODE_ACK (ERROR_CODE 다음): byte grade_id, BATTLE_PEOPLE_TYPE(byte)
    // The waiting room listens with the game mode's listener: ENTER_MULTIPLAY_BATTLEROOM once matched, EXIT_WAITINGROOM_ACK on leaving.
    public void enter_waitingroom_ui(CPacketParser parser, GAMEMODE mode)
    {
        byte grade_id = (byte)parser.pop();
        BATTLE_PEOPLE_TYPE people_type = (BATTLE_PEOPLE_TYPE)(byte)parser.pop();

        CSingletonMonobehaviour<CNetworkManager>.Instance.change_listener(CUIManager.get_uimanager().get_object(UISTATE.POPUP_GAME_MODE_ENTRANCE)
            .GetComponent<CGameModeEntranceUI>().listener);
        // Kept for on_exit_waitingroom_ack, which reads it to choose the screen to return to.
        waiting_grade = RefBattleGrade.find_battlegrade_by_grade_id(grade_id);
        set_room_default_info(waiting_grade, people_type);
        NGUITools.SetActive(card_panel.gameObject, true);
        card_panel.refresh_waiting();
    }

    // the back key: the player stops waiting for a match (not once loading a room)
    void on_backbutton()
    {
        // waiting_01 being shown is the only test for still matching; while it is hidden the back
        // key sends nothing.
        if (!CGameUtility.find_in(card_panel.gameObject, "waiting_01").activeInHierarchy)
        {
            return;
        }
        CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.exit_waitingroom_req(EXIT_WAITING_ROOM_TYPE.CANCEL);
    }

    // EXIT_WAITINGROOM_ACK pops nothing: back to the grade's mode screen, or to the main menu from a friend battle (no channel)
    public static void on_exit_waitingroom_ack(DataType data)
    {
        // Static handler, so it reaches the instance through the UI manager and reads the grade
        // stored by enter_waitingroom_ui.
        RefBattleGrade grade = CUIManager.get_uimanager().get_object(UISTATE.BATTLE_LOADING).GetComponent<CBattleMatchingUI>().waiting_grade;
        // A grade whose channel_id matches no channel has no mode screen to go back to.
        RefBattleChannel channel = CSingletonMonobehaviour<CGameReferences>.Instance.ref_battlechannels.Find(obj => obj.channel_idx == grade.channel_id);
        if (channel == null)
        {
            CUIManager.get_uimanager().goto_main();
            return;
        }
        CUIManager.get_uimanager().begin_fade(() => { CGameModeSelectUI.show(channel); });
    }

    public void start_singleplay_loading(DataType data)
    {
        NGUITools.SetActive(card_panel.gameObject, false);
        loading_ui.start_loading(data);
    }

    // 방 제목, 지도, 인원수만큼의 빈 슬롯(매칭 중 표시)
    public void set_room_default_info(RefBattleGrade refgrade, BATTLE_PEOPLE_TYPE people_type)
    {
        title_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[refgrade.map_textcode].text_format;
        map_img.spriteName = refgrade.resource_map;
        map_img.MakePixelPerfect();

        // make builds player_count slots; each starts hidden and blank, drawn for people_type,
        // until loading data fills it.
        scrolllist.make(refgrade.player_count);
        scrolllist.ActiveItemSlots.ForEach((GameObject obj) =>
        {
            CPlayerLoadingSlot slot = obj.GetComponent<CPlayerLoadingSlot>();
            slot.set_visible(false);
            slot.set_blank(true, people_type);
        });
    }
}
