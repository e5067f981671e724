/*
 * Builds a dice item page at startup and forwards show requests to it. When the active dice
 * changes, every visible slot refreshes itself. On back, if the dice inventory UI is visible, it
 * either saves that UI's current dice slot or sends an exit request with the active dice item's DB
 * id.
 */
using UnityEngine;

public class CDiceListUI : MonoBehaviour
{
    CMyroomPageUI                               page_default;
    public static readonly int                  DICEITEM_COUNT_PER_PAGE=1;      

    void Awake()
    {
        // Binds the child "Button_back" to on_backbutton by method name, so renaming that method
        // breaks the binding.
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_back"), gameObject, "on_backbutton");
        page_default = gameObject.AddComponent<CMyroomPageUI>();
        // Must run before show or activedice_changed, since both use page_default.
        page_default.initialize<CDiceItemSlotUI>(ITEM_CATEGORY.DICE, "panel_item_dice", "Panel_scroll_area_dice", DICEITEM_COUNT_PER_PAGE);
    }

    public void show()
    {
        page_default.show_dice_list();
    }

    public void activedice_changed(short refitem_idx)
    {
        // Refreshes every slot on each active page, not only the slot matching refitem_idx.
        page_default.scrolllist.ActiveItemSlots.ForEach(
            delegate(GameObject obj)
            {
                var page = obj.GetComponent<CScrollListPage>();
                page.get_slots().ForEach(
                    delegate(CScrollItemSlot slot)
                    {
                        slot.refresh_self();
                    });
            });
    }

    void on_backbutton()
    {
        if (CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).activeSelf)
        {
            var ui=CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).GetComponent<CMyroomDiceUI>();
            if(ui.has_current_dice())
            {
                ui.save_current_dice_slot_req(CMyroomDiceUI.SAVE_DICE_SLOT_REASON.EXIT_DICE_PAGE);                
            }
            else
            {
                CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_exit_myroom_req(CSingleton<CUserManager>.Instance.Owner.get_active_item(ITEM_CATEGORY.DICE).ItemDBID);
            }
            return;
        }
    }   

    public static void exit()
    {
        // Static, so this hides the dice item list state without needing an instance.
        CUIManager.get_uimanager().set_visible(UISTATE.DICE_ITEM_LIST, false);
    }
}
