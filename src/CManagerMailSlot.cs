/*
 * Shows one gift mail in a scrolled list. Awake caches the body label, adds the item image and
 * routes the get button to on_touch. on_touch sends a contact request with the index of the mail
 * stored by refresh. refresh picks the message format and the image by mail type, passing the gift
 * title as the first format argument in every branch.
 */
using UnityEngine;

public class CManagerMailSlot : CScrollItemSlot
{
    UILabel text_body;
    CMailItemImg img_ui;

    /// <summary>
    /// Set by refresh and read by on_touch; it stays null until the first refresh.
    /// </summary>
    MarbleGameServer.Community.CUserMail mail;

    void Awake()
    {
        this.text_body = CGameUtility.find_in(gameObject, "text_01").GetComponent<UILabel>();

        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_get"), gameObject, "on_touch");
        this.img_ui = gameObject.AddComponent<CMailItemImg>();
    }

    void on_touch()
    {
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_contact_mail_req(this.mail.mail_idx);
    }

    public void refresh(MarbleGameServer.Community.CUserMail mail)
    {
        this.mail = mail;

        switch (this.mail.mail_type)
        {
            // Both coupon types read the same coupon reference table; the coupon's text code names
            // a text whose format becomes the second argument.
            case MAIL_TYPE.CHARACTER_COUPON:
            case MAIL_TYPE.JEWEL_COUPON:
                var character_coupon_ref = CSingletonMonobehaviour<CGameReferences>.Instance.ref_character_coupons[this.mail.ref_character_coupon_idx];

                string character_type = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[character_coupon_ref.text_code].text_format;

                this.text_body.text = string.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_MAIL_GIFT_ITEM"].text_format, this.mail.gift_title, character_type);

                this.img_ui.refresh(character_coupon_ref.resource);
                break;
            case MAIL_TYPE.CURRENCY:
                // The amount is formatted once and shared by all three currency branches; any
                // other currency type leaves the label and image unchanged.
                var money = CGameUtility.convert_to_comma(this.mail.money);
                if (this.mail.currency_type == CURRENCY_TYPE.STAR)
                {
                    this.text_body.text =
                        string.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_MAIL_GIFT_STAR"].text_format, this.mail.gift_title, money);
                    this.img_ui.refresh("ms_mail_star");
                }
                else if(this.mail.currency_type == CURRENCY_TYPE.GAME_MONEY)
                {
                    this.text_body.text = string.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_MAIL_GIFT_COIN"].text_format, this.mail.gift_title, money);
                    this.img_ui.refresh("ms_mail_coin");
                }
                else if(this.mail.currency_type == CURRENCY_TYPE.HEART)
                {
                    this.text_body.text = string.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_MAIL_GIFT_HEART"].text_format, this.mail.gift_title, money);
                    // Hearts take their icon from the shared currency_icons table rather than a
                    // literal sprite name.
                    this.img_ui.refresh(CGameUtility.currency_icons[CURRENCY_TYPE.HEART]);
                }
                break;
            case MAIL_TYPE.ITEM:
                var item_ref = CSingletonMonobehaviour<CGameReferences>.Instance.ref_items[this.mail.ref_item_idx];

                this.img_ui.refresh(item_ref.resource);

                // The third format argument is a fixed count of 1.
                this.text_body.text = string.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_MAIL_GIFT_STUFF"].text_format, this.mail.gift_title, item_ref.item_name, 1);
                break;
        }
    }

    public override void on_purchase()
    {

    }

    public override void initialize() { }
}
