/*
 * Confirmation panel for selling a character: refresh draws the character's card and looks up the
 * refund entry for its reference id and grade. It then shows that refund amount and the sell-check
 * title.
 */
using UnityEngine;
using MarbleGameServer.Character;

public class CContent_SellCharacter : MonoBehaviour
{
    private CCharacterCardUI charimage_ui;
    private UILabel text_refund;
    private UILabel text_title;

    void Awake()
    {
        charimage_ui = CGameUtility.find_in(gameObject, "char_card").AddComponent<CCharacterCardUI>();
        text_refund = CGameUtility.find_in(gameObject, "num_cost").GetComponent<UILabel>();
        text_title = CGameUtility.find_in(gameObject, "Label_name").GetComponent<UILabel>();
    }

    public void refresh(CCharacter character)
    {
        charimage_ui.refresh(character);
        
        // The refund depends on both item id and grade, so two characters of the same kind can
        // refund different amounts.
        MarbleGameServer.ReferenceData.RefCharacterSell refchar_sell = MarbleGameServer.ReferenceData.RefCharacterSell.find(character.refitem.id, character.grade);

        text_refund.text = CGameUtility.convert_to_comma(refchar_sell.refund_price);
        text_title.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_CHAR_POPUP_SELL_TEXT_CHECK"].text_format;
    }

}
