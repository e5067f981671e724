/*
 * One row in a friend-battle mail list. refresh keeps the mail, loads the sender's profile picture
 * from its URL and builds a two-line invitation text. The accept and reject buttons send a contact
 * or remove request for that mail's index.
 */
using UnityEngine;
using MarbleGameServer.Community;

public class CFriendBattleMailSlotUI : CScrollItemSlot
{
	private MarbleGameServer.Community.CUserMail mail;
	private UITexture profile_ui;
	private CWebImage web_image;
	private UILabel text_from;

	void Awake()
	{
		profile_ui = CGameUtility.find_in(gameObject, "user_photo001").GetComponent<UITexture>();
		web_image = gameObject.AddComponent<CWebImage>();

		UnityEngine.GameObject button_parent = CGameUtility.find_in(gameObject, "Button_accept");
		CGameUtility.add_button_event(button_parent, gameObject, "on_accept");

		button_parent = CGameUtility.find_in(gameObject, "Button_reject");
		CGameUtility.add_button_event(button_parent, gameObject, "on_reject");

		text_from = CGameUtility.find_in(gameObject, "text_01").GetComponent<UILabel>();
	}

	private void on_accept()
	{
		// Uses the mail stored by refresh, so refresh must run before either button is pressed.
		CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_contact_mail_req(mail.mail_idx);
	}

	private void on_reject()
	{
		CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_remove_mail_req(mail.mail_idx);
	}

	public void refresh(MarbleGameServer.Community.CUserMail mail)
	{
		this.mail = mail;
		web_image.load(profile_ui, mail.profile_image_url);
		string from_text = string.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_VS_FRIEND_MAIL_TEXT_01"].text_format, mail.user_name);
		// The first line puts the sender's name into one text entry; the second line is another
		// entry used as it is.
		text_from.text = string.Format("{0}\n{1}", from_text, CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_VS_FRIEND_MAIL_TEXT_02_2P"].text_format);
	}

	public override void on_purchase() { }
	public override void initialize() { }
}
