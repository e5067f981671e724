/*
 * Handles the handover between autoplay and the real player during a battle. begin starts a loop
 * that sends a battle keepalive every two seconds until stop is called. Calling begin again
 * restarts that loop, since both methods clear every coroutine on this component. on_recv reacts
 * to autoplay notices. Switching to autoplay hides all UI and shows the restart-waiting popup.
 * Restoring the real player halts in-progress player movement, clears block highlights, resets
 * block positions and colors, and brings back the player info bars.
 */
using System.Collections;

using Debug = UnityEngine.Debug;

using BATTLE_STYLE = MarbleGameServer.Enums.SELECTABLES.BATTLE_STYLE;
using ROOM_MODE = MarbleGameServer.Enums.SELECTABLES.ROOM_MODE;



public class CAutoplayUIManager : CSingletonMonobehaviour<CAutoplayUIManager>
{
    public void begin()
    {
        // Stopping first leaves exactly one keepalive loop running after repeated begin calls.
        this.StopAllCoroutines();
        this.StartCoroutine(this.keepalive_checker());
    }

    public void stop()
    {
        this.StopAllCoroutines();
    }

    // 배틀 웹소켓 PING PONG 처리
    private IEnumerator keepalive_checker()
    {
        // The first keepalive goes out immediately and then one every two seconds, until stop or
        // begin cancels the coroutine.
        while (true)
        {
            CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_keepalive();

            yield return new UnityEngine.WaitForSeconds(2f);
        }
    }

    public void on_recv(AUTOPLAY_NOTICE_TYPE notice_type)
    {
        switch (notice_type)
        {
            case AUTOPLAY_NOTICE_TYPE.CHANGED_TO_AUTO_PLAYER:
                {
                    CUIManager.get_uimanager().set_visible_all(false);

                    this.show_waiting_ui(CSingletonMonobehaviour<CGameBoardManager>.Instance.battle_grade.map_code);
                }
                break;
            case AUTOPLAY_NOTICE_TYPE.RESTORE_TO_REAL_PLAYER:
                {
                    CUIManager.get_uimanager().set_visible_all(false);

                    CPlayerManager playermanager = CSingleton<CPlayerManager>.Instance;

                    playermanager.get_players().ForEach((CPlayer player) =>
                    {
                        CPlayerMover mover = player.GetComponent<CPlayerMover>();
                        // Only movers with queued commands have their coroutines stopped, cutting
                        // off movement that was still running when control returned.
                        if (mover.CommandCount > 0)
                        {
                            mover.StopAllCoroutines();
                        }
                    });


                    CHelper.visible_block_highlight(false);

                    // Block positions and colors are put back to their stored state after movement
                    // was cut off above.
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.restore_all_blockposition();
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.restore_all_to_color(false);

                    CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.show_all_playerinfo_bars();

                    CUIManager.get_uimanager().set_visible(UISTATE.MAIN_BG, false);
                }
                break;
        }
    }

    /// <summary>
    /// 자동 복귀 UI 를 보여줍니다.
    /// </summary>
    public void show_waiting_ui(string map_code)
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_BATTLE_RESTART_WAITING, true);
    }
}
