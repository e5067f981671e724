/*
 * One jewel entry in a scroll list, showing the jewel image with the owner's quantity and a
 * selection mark. When pressed, on_purchase acts on whichever screen is active. On the dice
 * inventory it marks this entry and opens the equip popup; otherwise, on the jewel-making screen,
 * it hands the jewel to that screen.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.Dice;

public class CUserJewelSlotUI : CScrollItemSlot
{
    public CJewel jewel { get; private set; }
    CJewelImgUI img_ui;

    GameObject selected_icon;

    void Awake()
    {
        img_ui = this.gameObject.AddComponent<CJewelImgUI>();
        selected_icon = CGameUtility.find_in(this.gameObject, "img_select");
        add_button_event();
    }

    public override void refresh_user_item(CJewel item)
    {
        // The jewel is stored first so the quantity lookup below uses the new item.
        jewel = item;
        base.refresh_user_item(item);
        short count = jewel.get_inventory_quantity(CSingleton<CUserManager>.Instance.Owner);
        img_ui.refresh_with_quantity(jewel.refjewel, count);
    }

    public void selected(bool flag)
    {
        if (selected_icon != null) {
            NGUITools.SetActive(selected_icon, flag);
        }
    }

    public override void on_purchase()
    {
        if (CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).activeSelf) {
           //장착할 보석 리스트
            CMyroomDiceUI myroom_dice_ui = CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).GetComponent<CMyroomDiceUI>();
            // Clears the mark on the other entries first, so only this entry shows as selected.
            myroom_dice_ui.hide_jewel_selected_icon();

            selected(true);
            // The jewel passed on is fetched again from the owner by its index rather than taken
            // from the stored reference.
            CJewelEquipUI.show(CSingleton<CUserManager>.Instance.Owner.find_jewel(this.jewel.jewel_idx));
        } else if (CUIManager.get_uimanager().get_object(UISTATE.MAKE_JEWEL_UI).activeSelf) {
            CUIManager.get_uimanager().get_object(UISTATE.MAKE_JEWEL_UI).GetComponent<CMakeJewelUI>().select_jewel(this.jewel);
        }
    }

    public override void initialize()
    {
    }
}
