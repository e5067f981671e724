/*
 * Picks the money animation for a money update. A paid toll places the shared money effect at the
 * paying player's screen position, shows it and plays its fall. A taken toll sends the same effect
 * moving toward the player, and any other reason plays nothing.
 */
using MarbleGameServer.ReferenceData;
using UnityEngine;

// 돈이 날아다니는 연출 관리
public class CMoneyEffectManager : MonoBehaviour
{
	public void play(UPDATE_MONEY_REASON reason, byte player_index, long money_to_update)
	{
		CPlayer player = CSingleton<CPlayerManager>.Instance.get_player(player_index);
		long player_money = player.get_moneymanager().Money;

		switch(reason)
		{
		case UPDATE_MONEY_REASON.PAY_TOLLCOST:
			CUIManager.get_uimanager().set_position_on_screen( CUIManager.get_uimanager().get_object(UISTATE.INGAME_MONEY_EFFECT), player.transform.position);
			CUIManager.get_uimanager().set_visible(UISTATE.INGAME_MONEY_EFFECT, true);
			CUIManager.get_uimanager().get_object(UISTATE.INGAME_MONEY_EFFECT).GetComponent<CIngameMoneyEffectUI>().fall();
			break;

		case UPDATE_MONEY_REASON.TAKE_TOLLCOST: // 날라는 가는 효과
			CUIManager.get_uimanager().get_object(UISTATE.INGAME_MONEY_EFFECT).GetComponent<CIngameMoneyEffectUI>().move(player);
			break;
		}
	}

}
