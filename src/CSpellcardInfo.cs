/*
 * Shows a drawn chance card's name and description and closes on the next left mouse press. The
 * first close after each show tells the server that the SPELLCARD_READ phase has finished, and
 * dirty_flag_visible keeps that packet from being sent twice.
 */
using UnityEngine;

using MarbleGameServer.ReferenceData;

public class CSpellcardInfo : MonoBehaviour {
	private UILabel spell_text;
	private UILabel spell_name;

	private bool dirty_flag_visible;

	private void Awake() {
		spell_text = CGameUtility.find_in(gameObject, "card_detail").GetComponent<UILabel>();
		spell_name= CGameUtility.find_in(gameObject, "card_name").GetComponent<UILabel>();
	}

	public void show(RefChanceCard refspell) {
		if(refspell.sound_id.Length > 0) {
			CSoundUtility.play(refspell.sound_id);
		}
		dirty_flag_visible = true;
		spell_text.text = string.Format("{0}", refspell.desc);
		spell_name.text = refspell.card_name;
	}

	public void close() {
		// 자동으로 닫혀지도록 서버에 알림.
		if(dirty_flag_visible) {
			var packet = CPacket.create(PROTOCOL.PLAY_DATA);
			packet.push(PLAY_DATA_TYPE.FINISHED_BEHAVIOUR);
			packet.push((byte)TURN_PHASE.SPELLCARD_READ);
			packet.send();

			dirty_flag_visible = false;
		}

		NGUITools.SetActive(gameObject, false);
	}

	private void Update() {
		// Update stops once close deactivates the GameObject, so clicks are only caught while the
		// card is shown.
		if(Input.GetMouseButtonDown(0)) {
			close();
		}
	}
}
