/*
 * Plays in-game UI events by type: a skipped roll shows the skip popup for two seconds while the
 * playdata dispatcher is locked, and a board stun shows a notice for the given player; any other
 * type does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUIEventManager : CSingletonMonobehaviour<CUIEventManager>
{
    public void show_ui_event(UI_EVENT_TYPE event_type, byte player_index)
    {
        switch (event_type)
        {
            case UI_EVENT_TYPE.SKIP_ROLL_DICE:
                StartCoroutine(skip_roll_dice());
                break;
            case UI_EVENT_TYPE.NOTICE_BOARD_STUN:
                CPopupIngameNotice.show(JUST_NOTICE_SUB_TYPE.PLAYER_INFO, JUST_NOTICE_TYPE.STUN, player_index);
                break;
        }
    }


    IEnumerator skip_roll_dice()
    {
        CSingleton<CPlaydataDispatcher>.Instance.lock_on();
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_ROLL_SKIP, true);
        yield return new WaitForSeconds(2.0f);

        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_ROLL_SKIP, false);
        CSingleton<CPlaydataDispatcher>.Instance.unlock();
    }
}
