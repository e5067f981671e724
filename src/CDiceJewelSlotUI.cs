/*
 * Draws one jewel slot on a dice and keeps track of what it holds: its state, the jewel index it
 * holds and its slot number. locked, locked_before_purchase, opened and jewel_is_in each set that
 * state and pick a background. For every case except opened, the background is chosen by the
 * slot's size in the jewel-slot reference data. A touch does something only when a jewel is in the
 * slot: it asks the dice inventory screen to take that jewel off and marks this slot as selected.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.Dice;
using MarbleGameServer;

public class CDiceJewelSlotUI : MonoBehaviour
{
    public enum SLOT_MODIFY_STATE : int
    {
        DB_SLOT = 0,
        CLIENT_SLOT_BEFORE_SAVE = 1,
    };

    /// <summary>
    /// Starts as EMPTY with jewel index 0 in Awake, until one of the state methods is called.
    /// </summary>
    CJewelSlot.JEWEL_SLOT_STATE slot_state;
    long equipped_jewel_idx;
    byte slot_number;

    GameObject effect;
    UISprite img_ui;
    UISprite bg;
    GameObject selected_icon;

	public CDiceJewelSlotUI()
	{
	}

    void Awake()
    {
        this.effect = CGameUtility.find_in(gameObject, "jewel_ef");
        GameObject img_parent = CGameUtility.find_in(gameObject, "jewel_img");
        this.img_ui = CGameUtility.find_in(img_parent, "jewel_img").GetComponent<UISprite>();

        this.bg = CGameUtility.find_in(gameObject, "jewel_bg").GetComponent<UISprite>();

        // The whole slot object is the button, and clicks go to on_touch.
        CGameUtility.add_button_event(gameObject, gameObject, "on_touch");

        this.selected_icon = CGameUtility.find_in(gameObject, "img_select");

        this.slot_state = CJewelSlot.JEWEL_SLOT_STATE.EMPTY;
        this.equipped_jewel_idx = 0;
    }

    public void selected(bool flag)
    {
        NGUITools.SetActive(this.selected_icon, flag);
    }

    /// <summary>
    /// Empty and locked slots ignore touches.
    /// </summary>
    void on_touch()
    {
        if (this.slot_state != CJewelSlot.JEWEL_SLOT_STATE.JEWEL_IS_IN)
        {
            return;
        }

        {
            CMyroomDiceUI myroom_dice_ui = CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).GetComponent<CMyroomDiceUI>();
            // The slot number and the jewel index stored by jewel_is_in tell the screen which
            // jewel to remove.
            myroom_dice_ui.on_takeoff_jewel(slot_number, equipped_jewel_idx);
            // Every selection icon is hidden first and this slot's icon is shown afterwards, so
            // only the touched slot ends up marked.
            CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).GetComponent<CMyroomDiceUI>().hide_jewel_selected_icon();


            selected(true);
        }
    }



    public void refresh()
    {
        NGUITools.SetActive(this.effect, false);
    }

    /// <summary>
    /// Locked slot: the background comes from jewel_locked_bg, indexed by the slot size.
    /// </summary>
    public void locked(byte slot_number)
    {
        this.slot_state = CJewelSlot.JEWEL_SLOT_STATE.LOCKED;
        this.equipped_jewel_idx = 0;

        this.slot_number = slot_number;

        NGUITools.SetActive(this.effect, false);
        NGUITools.SetActive(this.img_ui.gameObject, false);
        NGUITools.SetActive(this.bg.gameObject, true);

        RefJewelSlot jewelslot = CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewelslots[slot_number];
        this.bg.spriteName = CSingleton<HardcodingDatas>.Instance.jewel_locked_bg[jewelslot.size];
        this.bg.MakePixelPerfect();
    }

    /// <summary>
    /// Same as locked, but the background comes from the before-purchase table.
    /// </summary>
    public void locked_before_purchase(byte slot_number)
    {
        this.slot_state = CJewelSlot.JEWEL_SLOT_STATE.LOCKED;
        this.equipped_jewel_idx = 0;

        this.slot_number = slot_number;

        NGUITools.SetActive(this.effect, false);
        NGUITools.SetActive(this.img_ui.gameObject, false);
        NGUITools.SetActive(this.bg.gameObject, true);

        RefJewelSlot jewelslot = CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewelslots[slot_number];
        this.bg.spriteName = CSingleton<HardcodingDatas>.Instance.jewel_default_bg_before_purchase[jewelslot.size];
        this.bg.MakePixelPerfect();
    }

    /// <summary>
    /// Open empty slot: one shared background is used whatever the slot size.
    /// </summary>
    public void opened(byte slot_number)
    {
        this.slot_state = CJewelSlot.JEWEL_SLOT_STATE.EMPTY;
        this.equipped_jewel_idx = 0;

        this.slot_number = slot_number;

        NGUITools.SetActive(this.effect, false);
        NGUITools.SetActive(this.img_ui.gameObject, false);
        NGUITools.SetActive(this.bg.gameObject, true);

        RefJewelSlot jewelslot = CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewelslots[slot_number];
        this.bg.spriteName = CSingleton<HardcodingDatas>.Instance.jewel_opened_bg;
        this.bg.MakePixelPerfect();
    }

    void equipped(byte slot_number)
    {
        NGUITools.SetActive(this.effect, false);
        NGUITools.SetActive(this.img_ui.gameObject, false);
        NGUITools.SetActive(this.bg.gameObject, true);

        RefJewelSlot jewelslot = CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewelslots[slot_number];
        this.bg.spriteName = CSingleton<HardcodingDatas>.Instance.jewel_equip_bg[jewelslot.size];
        this.bg.MakePixelPerfect();
    }

    /// <summary>
    /// The equipped background is set first. The jewel's own bg_resource then replaces the sprite
    /// name, and the jewel picture is shown.
    /// </summary>
    public void jewel_is_in(byte slot_number, long jewel_idx, SLOT_MODIFY_STATE state)
    {
        equipped(slot_number);

        this.slot_state = CJewelSlot.JEWEL_SLOT_STATE.JEWEL_IS_IN;
        this.equipped_jewel_idx = jewel_idx;

        this.slot_number = slot_number;

        NGUITools.SetActive(this.img_ui.gameObject, true);

        // The jewel is looked up among the owner's jewels by its index.
        CJewel jewel = CSingleton<CUserManager>.Instance.Owner.find_jewel(jewel_idx);

        this.img_ui.spriteName = jewel.refjewel.resource;
        this.img_ui.MakePixelPerfect();

        this.bg.spriteName = jewel.refjewel.bg_resource;
        this.bg.MakePixelPerfect();
    }
}
