/*
 * Popup that shows a dice received as a level-up reward. Confirming it hides the popup and calls
 * CBattlePlayListener.check_posting_count, which CLevelupRewardUI skips whenever it opens this
 * popup.
 */
using UnityEngine;

public class CLevelupDiceInfoUI : MonoBehaviour
{
    CDiceImgUI img_ui;
    UILabel name_ui;

    void Awake()
    {
        GameObject root = CGameUtility.find_in(this.gameObject, "common");

        // CDiceImgUI is attached to the common child and is given the item on refresh.
        img_ui = root.AddComponent<CDiceImgUI>();

        name_ui = CGameUtility.find_in(root, "Label_name").GetComponent<UILabel>();

        CGameUtility.add_button_event(CGameUtility.find_in(root, "Button_ok"), this.gameObject, "on_ok");
    }

    void on_ok()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.ACCOUNT_LEVELUP_DICE_INFO, false);
        CBattlePlayListener.check_posting_count();
    }

    public void refresh(MarbleGameServer.ReferenceData.RefItem refitem)
    {
        img_ui.refresh(refitem);
        name_ui.text = refitem.item_name;
    }
}
