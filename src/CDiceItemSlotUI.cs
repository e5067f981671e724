/*
 * Draws one slot in the dice inventory list, in one of three forms. An owned dice shows its opened
 * view; otherwise the locked view is used, and it differs depending on whether the owner meets the
 * dice's level limit. CDiceItemSlotUI picks the form and activates only one child view. Its
 * purchase action forwards the stored reference item to the dice inventory screen.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.Item;
using MarbleGameServer;
using MarbleGameServer.Dice;

/// <summary>
/// Locked view of a dice slot. It is used both when the dice is out of reach by level and when it
/// is only unbought.
/// </summary>
public class CDiceItemSlotLockedUI : MonoBehaviour
{
    CDiceImgUI img_ui;

    GameObject level_sprite;
    UILabel level_ui;
    UILabel price_ui;
    UILabel info_ui;

    CCurrencyIconUI currency_icon;

    GameObject gray_cover;

    public CDiceItemSlotLockedUI()
	{
	}

    void Awake()
    {
        this.level_sprite = CGameUtility.find_in(gameObject, "Sprite01");
        this.level_ui = CGameUtility.find_in(gameObject, "num_lv").GetComponent<UILabel>();
        this.img_ui = gameObject.AddComponent<CDiceImgUI>();

        this.price_ui = CGameUtility.find_in(gameObject, "dice_num_star").GetComponent<UILabel>();
        this.info_ui = CGameUtility.find_in(gameObject, "option_text_sp_06").GetComponent<UILabel>();
        this.currency_icon = CGameUtility.find_in(gameObject, "img_cost").AddComponent<CCurrencyIconUI>();
        this.gray_cover = CGameUtility.find_in(gameObject, "dice_bg_02");
    }

    /// <summary>
    /// Too low in level: shows the level limit, the ruby price from buy_star, and the unlock text.
    /// It also turns on the gray cover and the level badge.
    /// </summary>
    public void refresh(RefItem refitem)
    {
        this.level_ui.text = refitem.level_limit.ToString();
        this.img_ui.refresh(refitem);
        this.price_ui.text = CGameUtility.convert_to_comma(refitem.buy_star);
        this.info_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_DICE_UNLOCK_LV_TEXT_LIST"].text_format;
        this.currency_icon.refresh(CURRENCY_TYPE.RUBY);

        NGUITools.SetActive(this.gray_cover, true);
        NGUITools.SetActive(this.level_sprite, true);
        NGUITools.SetActive(this.level_ui.gameObject, true);
        NGUITools.SetActive(this.info_ui.gameObject, true);
    }

    /// <summary>
    /// Level is enough: hides the level label, unlock text, gray cover and level badge, and shows
    /// the gold buy price instead.
    /// </summary>
    public void refresh_unlock_level_limit(RefItem refitem)
    {
        this.img_ui.refresh(refitem);

        NGUITools.SetActive(this.level_ui.gameObject, false);

        this.price_ui.text = CGameUtility.convert_to_comma(refitem.buy_game_money);

        NGUITools.SetActive(this.info_ui.gameObject, false);

        this.currency_icon.refresh(CURRENCY_TYPE.GOLD);

        NGUITools.SetActive(this.gray_cover, false);
        NGUITools.SetActive(this.level_sprite, false);
    }
}

/// <summary>
/// Opened view of an owned dice, with a marker and a background that show whether it is in use.
/// </summary>
public class CDiceItemSlotOpenedUI : MonoBehaviour
{
    CDiceImgUI img_ui;
    CItemSelectedMarkUI selected_ui;
    UISprite bg;

    public CDiceItemSlotOpenedUI()
	{
	}

    void Awake()
    {
        this.img_ui = gameObject.AddComponent<CDiceImgUI>();
        this.selected_ui = gameObject.AddComponent<CItemSelectedMarkUI>();
        this.bg = CGameUtility.find_in(gameObject, "dice_bg").GetComponent<UISprite>();
    }

    public void refresh(RefItem refitem)
    {
        this.img_ui.refresh(refitem);
        this.selected_ui.refresh_for_single_item(refitem);

        // The selected background is used only when the owner's active item for this category has
        // the same reference id.
        if (CSingleton<CUserManager>.Instance.Owner.ActiveItems[refitem.category].Refitem.id == refitem.id)
        {
            this.bg.spriteName = "ms_dice_back_selected";
            this.bg.MakePixelPerfect();
        }
        else
        {
            this.bg.spriteName = "ms_dice_back";
            this.bg.MakePixelPerfect();
        }
    }
}

/// <summary>
/// List slot that switches between the opened and locked views, based on ownership and level.
/// </summary>
public class CDiceItemSlotUI : CScrollItemSlot
{
    CDiceItemSlotOpenedUI opened_ui;
    CDiceItemSlotLockedUI locked_ui;

	public CDiceItemSlotUI()
	{
	}

    void Awake()
    {
        this.opened_ui = CGameUtility.find_in(gameObject, "dice_01").AddComponent<CDiceItemSlotOpenedUI>();
        this.locked_ui = CGameUtility.find_in(gameObject, "dice_02").AddComponent<CDiceItemSlotLockedUI>();
        add_button_event();
    }

    public override void refresh_user_item(CItem item)
    {
        base.refresh_user_item(item);
    }

    public override void refresh(RefItem refitem)
    {
        // The item is remembered before anything else, so on_purchase and refresh_self act on it
        // later.
        memory_refitem(refitem);

        if (refitem == null)
        {
            Debug.LogError("error refitem");
        }

        // Owned dice take the opened view. Otherwise the level check below picks which locked form
        // to show.
        if (CSingleton<CUserManager>.Instance.Owner.find_dice_by_refid(refitem.id) != null)
        {
            NGUITools.SetActive(this.locked_ui.gameObject, false);
            NGUITools.SetActive(this.opened_ui.gameObject, true);

            this.opened_ui.refresh(refitem);
        }
        else
        {
            if (refitem.is_level_enough(CSingleton<CUserManager>.Instance.Owner))
            {
                NGUITools.SetActive(this.locked_ui.gameObject, true);
                NGUITools.SetActive(this.opened_ui.gameObject, false);

                this.locked_ui.refresh_unlock_level_limit(refitem);
            }
            else
            {
                NGUITools.SetActive(this.locked_ui.gameObject, true);
                NGUITools.SetActive(this.opened_ui.gameObject, false);

                this.locked_ui.refresh(refitem);
            }
        }
    }

    /// <summary>
    /// Closes the jewel equip UI, then passes the slot's item to the dice inventory screen's touch
    /// handler.
    /// </summary>
    public override void on_purchase()
    {
        CJewelEquipUI.hide();
        CMyroomDiceUI myroom_dice_ui = CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).GetComponent<CMyroomDiceUI>();
        myroom_dice_ui.on_touch_dice(refitem);
    }

    /// <summary>
    /// Redraws only the opened view, so it assumes the dice is owned.
    /// </summary>
    public override void refresh_self()
    {
        opened_ui.refresh(refitem);
    }

    public override void initialize() { }
}
