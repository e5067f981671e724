/*
 * Shows the outcome of breaking down a jewel: the jewel's picture, plus the picture, name and
 * count of the material it yields. Awake finds every child widget once, so refresh can only fill
 * them in after Awake has run. The OK button closes the screen through the UI manager.
 */
using UnityEngine;
using MarbleGameServer.Dice;
using MarbleGameServer.ReferenceData;

public class CBreakdownJewelResultUI : MonoBehaviour
{
    UISprite jewel_img_ui;
    UISprite stuff_img_ui;
    UILabel stuff_name_ui;
    UILabel stuff_quantity_ui;

    ParticleSystem parts_color;

	public CBreakdownJewelResultUI()
	{
	}

    void Awake()
    {
        // The jewel picture and its particle system sit under the "dice_jewel_break" child. The
        // material widgets sit under "stuff_01" and "dice_stuff_info".
        GameObject jewel_info_obj = CGameUtility.find_in(gameObject, "dice_jewel_break");
        this.jewel_img_ui = CGameUtility.find_in(jewel_info_obj, "jewel_img_01").GetComponent<UISprite>();
        this.parts_color = CGameUtility.find_in(jewel_info_obj, "Particle System").GetComponent<ParticleSystem>();

        GameObject stuff_obj = CGameUtility.find_in(gameObject, "stuff_01");
        this.stuff_img_ui = CGameUtility.find_in(stuff_obj, "img_stuff").GetComponent<UISprite>();

        GameObject stuff_info_obj = CGameUtility.find_in(gameObject, "dice_stuff_info");
        // The OK button sends its click to on_ok on this same object.
        CGameUtility.add_button_event(CGameUtility.find_in(stuff_info_obj, "Button_ok"), gameObject, "on_ok");

        GameObject stuff_option_obj = CGameUtility.find_in(stuff_info_obj, "stuff_option");
        this.stuff_name_ui = CGameUtility.find_in(stuff_option_obj, "Label_stuff").GetComponent<UILabel>();
        this.stuff_quantity_ui = CGameUtility.find_in(stuff_option_obj, "num_01").GetComponent<UILabel>();
    }

    /// <summary>
    /// Both sprites take their names from the reference data's resource field. MakePixelPerfect
    /// then resizes each one to its new image.
    /// </summary>
    public void refresh(RefJewel refjewel, RefItem refstuff, int quantity)
    {
        this.jewel_img_ui.spriteName = refjewel.resource;
        this.jewel_img_ui.MakePixelPerfect();

        this.stuff_img_ui.spriteName = refstuff.resource;
        this.stuff_img_ui.MakePixelPerfect();
        this.stuff_name_ui.text = refstuff.item_name;
        this.stuff_quantity_ui.text = quantity.ToString();
    }

    void on_ok()
    {
        // Hides the screen by its UI state, not by deactivating this object directly.
        CUIManager.get_uimanager().set_visible(UISTATE.BREAKDOWN_JEWEL_RESULT, false);
    }
}
