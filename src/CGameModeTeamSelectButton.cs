/*
 * Shows a team_select panel of two buttons and sends a multiplayer entry request for the battle
 * grade last passed to refresh. The request is either individual play or team play with shared
 * assets.
 */
using BATTLE_STYLE = MarbleGameServer.Enums.SELECTABLES.BATTLE_STYLE;
using UnityEngine;

// 3인 이상 등급의 버튼을 누르면 나오는 개인전 / 팀전 선택
public class CGameModeTeamSelectButton : MonoBehaviour
{
    private MarbleGameServer.ReferenceData.RefBattleGrade refgrade;
    private GameObject root;

    void Awake()
    {
        // The buttons are found under root and wired by method name, so the handlers must keep the
        // names on_individual and on_team.
        root = CGameUtility.find_in(gameObject, "team_select");
        CGameUtility.add_button_event(CGameUtility.find_in(root, "Button_individual"), gameObject, "on_individual");
        CGameUtility.add_button_event(CGameUtility.find_in(root, "Button_team"), gameObject, "on_team");
    }

    public void refresh(MarbleGameServer.ReferenceData.RefBattleGrade refgrade)
    {
        // Must run before either button is pressed, since both handlers read refgrade.id.
        this.refgrade = refgrade;
    }

    public void set_visible(bool flag)
    {
        NGUITools.SetActive(root, flag);
    }

    private void on_individual()
    {
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.enter_multiplaymode_req(BATTLE_STYLE.INDIVIDUAL, refgrade.id);
    }

    private void on_team()
    {
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.enter_multiplaymode_req(BATTLE_STYLE.TEAM_SHARING_ASSETS, refgrade.id);
    }
}
