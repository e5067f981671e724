/*
 * Opens the purchase confirmation popup that matches an item's category and passes it the price to
 * show for the chosen currency. The price starts as the item's available_price and is replaced by
 * buy_game_point or buy_game_money when currency_type is one of those. Each case first makes its
 * popup visible through CUIManager, then fetches the popup's component and hands it the item, the
 * price and the currency. A category with no case opens nothing.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;
using MarbleGameServer;
using MarbleGameServer.Item;
using MarbleGameServer.Character;

public static class CItemPurchasePopupManager
{
    public enum UI_TYPE
    {
        ITEM_SHOP,
        POINT_MARKET
    }

    public static void open(ITEM_CATEGORY category, RefItem refitem, CURRENCY_TYPE currency_type)
    {
        // 결제하려는 GAMEPOINT가 다를 시에 해당 코드 사용.
        long show_game_point = refitem.available_price;
        // Example: GAME_POINT shows buy_game_point, GAME_MONEY shows buy_game_money, and any other
        // currency keeps available_price.
        if (currency_type == CURRENCY_TYPE.GAME_POINT)
        {
            // 게임포인트로 결제해야 함.
            show_game_point = refitem.buy_game_point;
        }
        if (currency_type == CURRENCY_TYPE.GAME_MONEY)
        {
            // the game money price of an item that also has a star price
            show_game_point = refitem.buy_game_money;
        }

        switch (category)
        {
            case ITEM_CATEGORY.CHARACTER:
                {
                    // 캐릭터 구매	
                    CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INSHOP_CHAR_PURCHASE, true);
                    // Character, dice and emoticon purchases share CItemShopPurchaseConfirm and
                    // differ only in which popup state they open.
                    CItemShopPurchaseConfirm comp = CUIManager.get_uimanager().get_object(UISTATE.POPUP_INSHOP_CHAR_PURCHASE).GetComponent<CItemShopPurchaseConfirm>();
                    comp.enter_ui(refitem, show_game_point, currency_type);
                }
                break;
            case ITEM_CATEGORY.DICE:
                {
                    // 주사위 구매	
                    CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INSHOP_DICE_PURCHASE, true);
                    CItemShopPurchaseConfirm comp = CUIManager.get_uimanager().get_object(UISTATE.POPUP_INSHOP_DICE_PURCHASE).GetComponent<CItemShopPurchaseConfirm>();
                    comp.enter_ui(refitem, show_game_point, currency_type);
                }
                break;
            case ITEM_CATEGORY.CREDITCARD_PACK:
                // ***** 스타카드 상점  *****
                CUIManager.get_uimanager().set_visible(UISTATE.POPUP_STARCARD_PURCHASE, true);
                // Star card packs use CPopupStarcardPurchase.show with the same three arguments.
                CUIManager.get_uimanager().get_object(UISTATE.POPUP_STARCARD_PURCHASE).GetComponent<CPopupStarcardPurchase>().show(refitem, show_game_point, currency_type);
                break;
            case ITEM_CATEGORY.EMOTICON:
                {
                    // 이모티콘 구매	
                    CUIManager.enable_children_collider(CUIManager.get_uimanager().get_object(UISTATE.SHOP_EMOTICON), false);
                    CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INSHOP_EMOTICON_PURCHASE, true);
                    CItemShopPurchaseConfirm comp = CUIManager.get_uimanager().get_object(UISTATE.POPUP_INSHOP_EMOTICON_PURCHASE).GetComponent<CItemShopPurchaseConfirm>();
                    comp.enter_ui(refitem, show_game_point, currency_type);
                }
                break;
            case ITEM_CATEGORY.GAME_MONEY:
                CUIManager.get_uimanager().set_visible(UISTATE.POPUP_CASH_PURCHASE, true);
                // CCashPurchaseConfirmUI.show receives only the RefItem, so the computed price and
                // the currency are not passed on.
                CUIManager.get_uimanager().get_object(UISTATE.POPUP_CASH_PURCHASE).GetComponent<CCashPurchaseConfirmUI>().show(refitem);
                break;
        }
    }
}
