/*
 * Shows a yes/no prompt asking whether to keep a chance card, then sends the answer as a play-data
 * packet. show_keeping_ui fills and opens the prompt. A button press or autoselect then closes it
 * and sends the reply.
 */
using UnityEngine;

using MarbleGameServer.ReferenceData;

public class CAskGamecardUI : MonoBehaviour {
	private UILabel card_desc;
	private UILabel card_name;

	void Awake()
	{
		UIButtonMessage btnmsg;

		// UIButtonMessage calls on_yes and on_no on this object by name, so renaming those methods
		// breaks the buttons.
		btnmsg =  CGameUtility.find_in(gameObject, "Button_yes").AddComponent<UIButtonMessage>();
		btnmsg.target = gameObject;
		btnmsg.functionName = "on_yes";

		btnmsg =  CGameUtility.find_in(gameObject, "Button_no").AddComponent<UIButtonMessage>();
		btnmsg.target = gameObject;
		btnmsg.functionName = "on_no";

		card_desc = CGameUtility.find_in(gameObject, "spellcard_detail").GetComponent<UILabel>();
		card_name = CGameUtility.find_in(gameObject, "spellcard_name").GetComponent<UILabel>();
	}

	void on_yes()
	{
		CUIManager.get_uimanager().set_visible(UISTATE.CHANCECARD_SAVE, false);
		sendreply_keepingcard(true);
	}

	void on_no()
	{
		CUIManager.get_uimanager().set_visible(UISTATE.CHANCECARD_SAVE, false);
		sendreply_keepingcard(false);
	}

	void sendreply_keepingcard(bool keep)
	{
		CPacket packet = CPacket.create(PROTOCOL.PLAY_DATA);
		packet.push(PLAY_DATA_TYPE.KEEP_YOUR_CARD_APPLY_REQ);

		// Reply payload: 1 keeps the card and 0 declines it.
		if (keep) packet.push((byte)1);
		else packet.push((byte)0);

		packet.send();
	}

	public void show_keeping_ui(RefChanceCard refcard)
	{
		card_desc.text = string.Format("{0}", refcard.desc);
		card_name.text = refcard.card_name;

		CUIManager.get_uimanager().set_visible(UISTATE.CHANCECARD_SAVE, true);
		CTestmode.run_only_autotest(on_no);
	}

	public void autoselect()
	{
		CSingletonMonobehaviour<CGameBoardManager>.Instance.get_playui().TimeoutRunner.stop_all();
		on_no();
	}
}
