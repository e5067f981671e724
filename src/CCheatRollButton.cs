/*
 * One cheat dice button. initialize stores its number and binds touches to on_touch. A touch sends
 * a fixed dice roll cheat command with that number, hides the roll button and closes both cheat
 * popups.
 */
using UnityEngine;

public class CCheatRollButton : MonoBehaviour 
{
    short number;
    public void initialize(short number)
    {
        this.number = number;
        CGameUtility.add_button_event(gameObject, gameObject, "on_touch");
    }
    void on_touch()
    {
        CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_gm_cheat_command(CHEAT_COMMAND_TYPE.ROLL_FIXED_DICE_REQ, number);

        CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.show_rollbutton(false);
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_CHEAT_DICES, false);
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_CHEAT_BUTTON, false);
    }
}
