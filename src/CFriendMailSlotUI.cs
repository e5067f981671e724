/*
 * Shows one friend mail in a scrolled list and lets the player act on it. Awake caches the labels,
 * profile texture and item image, and routes the friend button's touch to on_touch. refresh stores
 * the mail, loads the sender's photo and fills the button, image and text lines by mail type.
 * on_touch then sends a contact request with that mail's index, so refresh has to run first.
 */
using UnityEngine;

public class CFriendMailSlotUI : CScrollItemSlot
{
    UITexture profile_ui;
    CWebImage web_image;
    CMailItemImg img_ui;
    CButtonBgChanger button_bg;
    UILabel button_text;

    MarbleGameServer.Community.CUserMail mail;

    UILabel text_from;
    UILabel text_tail;

    void Awake()
    {
        this.profile_ui = CGameUtility.find_in(gameObject, "user_photo001").GetComponent<UITexture>();
        
        this.web_image = gameObject.AddComponent<CWebImage>();

        this.img_ui = gameObject.AddComponent<CMailItemImg>();

        GameObject button_obj = CGameUtility.find_in(gameObject, "Button_friend");

        // The handler is given as a string, so it has to keep matching the on_touch method name.
        CGameUtility.add_button_event(button_obj, gameObject, "on_touch");

        this.button_bg = button_obj.AddComponent<CButtonBgChanger>();
        // These are the two backgrounds that turn_on and turn_off choose between in refresh.
        this.button_bg.initialize("ms_bt_yellow_new_m", "ms_bt_green_new_m");

        this.button_text = CGameUtility.find_in(button_obj, "text_01").GetComponent<UILabel>();

        this.text_from = CGameUtility.find_in(gameObject, "text_01").GetComponent<UILabel>();
        this.text_tail = CGameUtility.find_in(gameObject, "text_02").GetComponent<UILabel>();
    }

    void on_touch()
    {
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_contact_mail_req(this.mail.mail_idx);
    }

    public void refresh(MarbleGameServer.Community.CUserMail mail)
    {
        this.mail = mail;

        this.web_image.load(this.profile_ui, this.mail.profile_image_url);

        // A mail type not listed here leaves the button, image and labels showing whatever they
        // held before.
        switch (this.mail.mail_type)
        {
            case MAIL_TYPE.HEART:
                this.button_bg.turn_on();
                this.button_text.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_MAIL_BUTTON_OK"].text_format;

                this.img_ui.refresh("ms_heart");

                this.text_from.text = string.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_MAIL_FRIEND_HEART"].text_format, this.mail.user_name);
                this.text_tail.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_MAIL_FRIEND_HEART_2"].text_format;
                break;
            case MAIL_TYPE.ITEM:
                this.button_bg.turn_on();
                this.button_text.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_MAIL_BUTTON_OK"].text_format;

                // Item and request mails both use the referenced item's resource as the sprite
                // name.
                var item_ref = CSingletonMonobehaviour<CGameReferences>.Instance.ref_items[this.mail.ref_item_idx];

                this.img_ui.refresh(item_ref.resource);

                this.text_from.text = string.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_MAIL_FRIEND_STUFF"].text_format, this.mail.user_name);
                this.text_tail.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_MAIL_FRIEND_STUFF_2"].text_format;
                break;
            case MAIL_TYPE.REQUIRE_ITEM:
                // Only a request for an item turns the button background off and uses the GET
                // caption instead of OK; in every branch the text formats take the sender's name
                // as their first argument.
                this.button_bg.turn_off();
                this.button_text.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_MAIL_BUTTON_GET"].text_format;

                var request_item_ref = CSingletonMonobehaviour<CGameReferences>.Instance.ref_items[this.mail.ref_item_idx];

                this.img_ui.refresh(request_item_ref.resource);

                this.text_from.text = string.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_MAIL_FRIEND_HELP"].text_format, this.mail.user_name);
                this.text_tail.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_MAIL_FRIEND_HELP_2"].text_format;
                break;
        }
    }

    public override void on_purchase()
    {

    }

    public override void initialize() { }
}
