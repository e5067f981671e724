/*
 * Fills the battle result popup from a GAME_RESULT packet and sends the game result when OK is
 * pressed. refresh must pop the fields in exactly the documented order, so any change to the
 * packet layout needs a matching change here. The experience values and level-up flag stay
 * readable as properties after the popup is filled.
 */
using UnityEngine;

// 배틀 결과 팝업 (POPUP_INGAME_RESULT): 순위, 받은 게임머니, 계정 경험치.
// 확인을 누르면 PLAY_DATA GAME_RESULT_END_REQ (BACKTO_MAIN) 를 보낸다.
public class CGameResultUI : MonoBehaviour
{
    public bool is_levelup_now { get; private set; }
    public int prev_account_exp { get; private set; }
    public int current_account_exp { get; private set; }

    private GameObject ok_button;

    void Awake()
    {
        ok_button = CGameUtility.find_in(gameObject, "Button_ok");
        CGameUtility.add_button_event(ok_button, gameObject, "on_ok");
    }

    // GAME_RESULT: byte n, n × (byte player_index, byte rank, long reward game money),
    //   int prev_account_exp, int current_account_exp, byte is_levelup, the inventory slots a level-up gives (ext_manager.pop)
    public void refresh(CPacketParser parser)
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_RESULT, true);

        byte count = (byte)parser.pop();
        // Every row is hidden first, so ranks not in the packet stay hidden; rows are named
        // rank_01 upward.
        for (int i = 0; i < CPlayerManager.MAX_PLAYER; ++i)
        {
            NGUITools.SetActive(CGameUtility.find_in(gameObject, string.Format("rank_{0:D2}", i + 1)), false);
        }
        for (byte i = 0; i < count; ++i)
        {
            CPlayer player = CSingleton<CPlayerManager>.Instance.get_player((byte)parser.pop());
            byte rank = (byte)parser.pop();
            long reward = (long)parser.pop();

            // The row comes from the rank, not the loop index: a player with rank 2 fills rank_02
            // whatever order the entries arrive in.
            GameObject row = CGameUtility.find_in(gameObject, string.Format("rank_{0:D2}", rank));
            NGUITools.SetActive(row, true);
            CGameUtility.find_in(row, "slot_user_nickname").GetComponent<UILabel>().text = player.Nickname;
            CGameUtility.find_in(row, "num_money").GetComponent<UILabel>().text = CGameUtility.convert_to_comma(reward);
        }

        prev_account_exp = (int)parser.pop();
        current_account_exp = (int)parser.pop();
        is_levelup_now = (byte)parser.pop() == 1;
        CSingleton<CUserManager>.Instance.Owner.Inventory.ext_manager.pop(parser);
        // The owner's experience is updated after the inventory data is popped, keeping the parser
        // position in step with the packet.
        CSingleton<CUserManager>.Instance.Owner.update_account_exp(current_account_exp);

        NGUITools.SetActive(ok_button, true);
    }

    private void on_ok()
    {
        // Hidden on press and shown again by the next refresh, so one press sends one reply.
        NGUITools.SetActive(ok_button, false);
        CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_game_result();
    }
}
