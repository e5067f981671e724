/*
 * Offers the player the chance to use a character's active skill. Awake wires OK to on_skill and
 * cancel to on_end, and adds the skill info component that show_ui fills. Both answers close the
 * same way: board colours are restored, the play UI timeout runner is stopped and the popup is
 * hidden. Declining notifies the board manager, while accepting fires a tutorial event and sends
 * USE_ACTIVE_SKILL_REQ to the server.
 */
using UnityEngine;

public class CPopupIngameUserInputUI : MonoBehaviour 
{
    private CCharacterSkillInfoUI skillinfo;

    void Awake()
    {
        UIButtonMessage message = CGameUtility.find_in(gameObject, "Button_ok").AddComponent<UIButtonMessage>();
        message.target = gameObject;
        message.functionName = "on_skill";

        message = CGameUtility.find_in(gameObject, "Button_cancel").AddComponent<UIButtonMessage>();
        message.target = gameObject;
        message.functionName = "on_end";

        // skillinfo exists only after Awake, so show_ui depends on Awake having run first.
        skillinfo = CGameUtility.find_in(gameObject, "char_skill_panel").AddComponent<CCharacterSkillInfoUI>();
    }

    public void show_ui(MarbleGameServer.ReferenceData.RefSkill refskill, CPlayer player)
    {
        skillinfo.refresh(refskill, true, player);
    }

    private void on_end()
    {
        close();
        CSingletonMonobehaviour<CGameBoardManager>.Instance.donot_use_skill_now();
    }

    private void on_skill()
    {
        CSingletonMonobehaviour<CTutorialManager>.Instance.call(CTutorialManager.EVENT_TYPE.AFTER_USE_SKILL);
        close();

        //서버에게 내가 사용해야 한다고 알려준다. 
        CPacket msg = CPacket.create(PROTOCOL.PLAY_DATA);
        msg.push(PLAY_DATA_TYPE.USE_ACTIVE_SKILL_REQ);
        msg.send();
    }

    private void close()
    {
        CSingletonMonobehaviour<CGameBoardManager>.Instance.restore_all_to_color(false);
        // Stopping the runner on every close means a pending timeout does not trigger after the
        // player has already answered.
        CSingletonMonobehaviour<CGameBoardManager>.Instance.get_playui().TimeoutRunner.stop_all();
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_USER_INPUT, false);
        
    }
    /// <summary>
    /// 시간 종료시 스킬을 사용하지 않은 것으로 처리한다.
    /// </summary>
    public void autoselect()
    {
        on_end();
    }
}
