/*
 * A slot for a band in the invite list: refresh stores and names the band through the default-info
 * component, and the select button asks the band manager to load that band's invitation user list.
 */
using UnityEngine;

public class CBandSlotInInviteUI : CScrollItemSlot
{
    private CBandSlotDefaultInfoUI band_info_ui = null;

    void Awake()
    {
        this.band_info_ui = this.gameObject.AddComponent<CBandSlotDefaultInfoUI>();

        CGameUtility.add_button_event(CGameUtility.find_in(this.gameObject, "Button_select"), this.gameObject, "on_band");
    }

    private void on_band()
    {
        CSingletonMonobehaviour<CBandManager>.Instance.load_band_invitation_userlist(this.band_info_ui.band);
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
