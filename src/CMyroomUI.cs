// The way into my room: the page chosen before ENTER_MYROOM_REQ is opened when the server lets the user in.
public static class CMyroomUI
{
    static ITEM_CATEGORY reserved_category_to_enter = ITEM_CATEGORY.CHARACTER;

    public static void reserve_to_enter(ITEM_CATEGORY category)
    {
        reserved_category_to_enter = category;
    }

    public static void enter_reserved_page()
    {
        CUIManager.get_uimanager().begin_fade(() =>
        {
            CUIManager.get_uimanager().set_visible_all(false);
            switch (reserved_category_to_enter)
            {
                case ITEM_CATEGORY.DICE:
                    CMyroomDiceUI.enter();
                    break;
                default:
                    CCharacterListUI.enter();
                    CMyroomCharUI.enter();
                    break;
            }
        });
    }
}
