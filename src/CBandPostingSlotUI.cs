/*
 * Awake adds a CBandSlotDefaultInfoUI, which refresh fills with the band and which keeps it.
 * on_select reads that band back and hands it to CBandPostingUI.post on the posting question's
 * object.
 */
using UnityEngine;

// A band in the posting question (BAND_POSTING_ASK_UI): Button_select posts the game to it.
public class CBandPostingSlotUI : CScrollItemSlot
{
    private CBandSlotDefaultInfoUI band_info_ui = null;

    void Awake()
    {
        this.band_info_ui = this.gameObject.AddComponent<CBandSlotDefaultInfoUI>();

        CGameUtility.add_button_event(CGameUtility.find_in(this.gameObject, "Button_select"), this.gameObject, "on_select");
    }

    private void on_select()
    {
        // The band posted is the one the last refresh gave the info component.
        CUIManager.get_uimanager().get_object(UISTATE.BAND_POSTING_ASK_UI).GetComponent<CBandPostingUI>().post(this.band_info_ui.band);
    }

    public override void refresh(CBand band)
    {
        this.band_info_ui.refresh(band);
    }

    public override void on_purchase()
    {
    }

    public override void initialize()
    {
    }
}
