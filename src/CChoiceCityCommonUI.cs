/*
 * Asks the player to pick one of the server's candidate blocks. open dims nothing itself, lifts
 * the candidates and routes board touches to on_choice_city, which accepts only candidates and
 * reveals the OK button. The answer goes out from on_ok, or from autoselect when time runs out,
 * and both first call close to undo the board changes.
 */
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.ReferenceData;

// 서버가 묻는 도시 고르기 (CHOICE_CITY): 후보 블록만 밝게 보이고, 블록을 누르면 고르고, 확인으로 답한다.
// 답: PLAY_DATA, CHOICE_CITY, CHOICE_CITY_TYPE, byte 1, short 고른 블록
public class CChoiceCityCommonUI : MonoBehaviour
{
    /// <summary>
    /// The UI state shown on open and hidden again in close.
    /// </summary>
    private UISTATE state;
    private CHOICE_CITY_TYPE type;
    protected List<short> candidates;
    private short selected_block;

    private UILabel cityname_ui;
    private GameObject ok_button;

    void Awake()
    {
        cityname_ui = CGameUtility.find_in(gameObject, "img_location").GetComponent<UILabel>();
        ok_button = CGameUtility.find_in(gameObject, "Button_ok");
        CGameUtility.add_button_event(ok_button, gameObject, "on_ok");
    }

    public void open(UISTATE state, CHOICE_CITY_TYPE type, List<short> candidates)
    {
        this.state = state;
        this.type = type;
        this.candidates = candidates;
        // -1 marks that nothing is chosen yet; autoselect relies on it.
        selected_block = -1;

        CUIManager.get_uimanager().set_visible(state, true);
        cityname_ui.text = string.Empty;
        NGUITools.SetActive(ok_button, false);

        CGameBoardManager board = CSingletonMonobehaviour<CGameBoardManager>.Instance;
        // Only the candidate tiles get their own material and a small lift.
        board.set_cities_to_brightly(candidates.ConvertAll((short number) => board.find_block(LOAD_TYPE.main, number)));
        // The call is virtual, so a subclass override receives the touches.
        board.play_ui.BlockControllerUI.begin(on_choice_city);
    }

    public virtual void on_choice_city(short block_number)
    {
        // Touches on any other block are ignored, and a second valid touch replaces the first
        // choice.
        if (!candidates.Contains(block_number))
        {
            return;
        }

        selected_block = block_number;
        CHelper.set_block_select_highlight(block_number);
        cityname_ui.text = CSingletonMonobehaviour<CGameBoardManager>.Instance.find_block(LOAD_TYPE.main, block_number).block_name;
        NGUITools.SetActive(ok_button, true);
    }

    private void on_ok()
    {
        // The board is restored and touches are stopped before the answer is sent.
        close();
        CPacket packet = CPacket.create(PROTOCOL.PLAY_DATA);
        packet.push(PLAY_DATA_TYPE.CHOICE_CITY);
        packet.push(type);
        // The count of chosen blocks, which is always 1 here.
        packet.push((byte)1);
        packet.push(selected_block);
        packet.send();
    }

    // 시간이 다 되면 고른 블록(없으면 첫 후보)으로 답한다.
    public void autoselect()
    {
        if (selected_block < 0)
        {
            // Takes the first candidate, so candidates must not be empty at timeout.
            selected_block = candidates[0];
        }
        on_ok();
    }

    protected virtual void close()
    {
        CGameBoardManager board = CSingletonMonobehaviour<CGameBoardManager>.Instance;
        // Stops the running timers, restores the tile materials (not their lifted positions) and
        // hides the state given to open.
        board.play_ui.TimeoutRunner.stop_all();
        board.play_ui.BlockControllerUI.end();
        board.restore_all_to_color(false);
        CHelper.visible_block_highlight(false);
        CUIManager.get_uimanager().set_visible(state, false);
    }
}
