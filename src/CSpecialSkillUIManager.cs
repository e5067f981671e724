/*
 * Plays a jewel special-skill animation when the server reports a usable skill, keeping the
 * play-data dispatcher locked for the whole animation. on_recv_skill_result reads the packet and
 * starts the run coroutine, which shows the UI, waits, then hides it before unlocking.
 */
using UnityEngine;
using System.Collections;
using MarbleGameServer.ReferenceData;

public class CSpecialSkillUIManager : MonoBehaviour {

	public void on_recv_skill_result(CPacketParser parser) {
		byte usable = (byte)parser.pop();
		// 스킬 사용 가능했음!
		if(usable != 0) { 
			// These values are read in the order the packet carries them. When usable is 0,
			// nothing else is popped.
			byte player_idx = (byte)parser.pop();
			byte alliance_idx = (byte)parser.pop();
			short ref_skill_idx = (short)parser.pop();
			StartCoroutine(run(player_idx, alliance_idx, ref_skill_idx));
		}
	}

	IEnumerator run(byte player_index, byte alliance_index, short refskill_idx) {
		var refskill = CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewel_special_skills.Find((RefJewelSpecialSkill obj)=>obj.idx == refskill_idx);
		CSingleton<CPlaydataDispatcher>.Instance.lock_on();
		CUIManager.get_uimanager().set_visible(UISTATE.SPECIAL_SKILL_UI, true);
		CUIManager.get_uimanager().get_object(UISTATE.SPECIAL_SKILL_UI).GetComponent<CJewelSpecialSkillUI>().refresh(player_index, alliance_index, refskill);
		yield return new WaitForSeconds(CJewelSpecialSkillUI.animation_duration);
		close();
		CSingleton<CPlaydataDispatcher>.Instance.unlock();
	}

	private void close() {
		CUIManager.get_uimanager().set_visible(UISTATE.SPECIAL_SKILL_UI, false);
	}
}
