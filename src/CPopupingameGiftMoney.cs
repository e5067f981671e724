/*
 * Notifies the player of the money an action card gave. The static show makes the popup visible,
 * then fills the card sprite and the amount on its component. The popup hides itself SHOW_DURATION
 * seconds later.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

// 액션카드를 써서 받은 돈 알림 (POPUP_INGAME_USE_ACTIONCARD_NOTIFY)
public class CPopupingameGiftMoney : MonoBehaviour
{
    private readonly float SHOW_DURATION = 2.0f;

    private UISprite card_img;
    private UILabel money_ui;

    void Awake()
    {
        card_img = CGameUtility.find_in(gameObject, "img_card").GetComponent<UISprite>();
        money_ui = CGameUtility.find_in(gameObject, "cash_num").GetComponent<UILabel>();
    }

    public static void show(CARD_FEATURE type, long giftmoney)
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_USE_ACTIONCARD_NOTIFY, true);
        // Visibility is set before refresh, and refresh relies on card_img and money_ui, which
        // Awake assigns.
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_USE_ACTIONCARD_NOTIFY)
            .GetComponent<CPopupingameGiftMoney>().refresh(type, giftmoney);
    }

    private void refresh(CARD_FEATURE type, long giftmoney)
    {
        // The sprite name is built from the enum's name, so every CARD_FEATURE shown needs a
        // matching ms_actioncard_ sprite.
        card_img.spriteName = string.Format("ms_actioncard_{0}", type);
        card_img.MakePixelPerfect();
        money_ui.text = CGameUtility.convert_to_comma(giftmoney);

        // A second notice within the two seconds cancels the pending hide, so the new notice gets
        // its full duration.
        StopAllCoroutines();
        StartCoroutine(CHelper.waiting_and(SHOW_DURATION, () =>
        {
            CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_USE_ACTIONCARD_NOTIFY, false);
        }));
    }
}
