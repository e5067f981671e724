/*
 * Shows one band in a ranking scroll list: the band name, cover image, app-member count and the
 * owner's rank within the band. Pressing select opens the band user list filled with that band's
 * app members. The band is kept by the attached default-info component, so refresh must run before
 * refresh_self or on_select.
 */
using UnityEngine;

public class CBandRankSlotUI : CScrollItemSlot
{
    private CBandSlotDefaultInfoUI band_info_ui = null;
    private UITexture cover_texture = null;
    private CWebImage cover_image = null;

    private UILabel grade_ui = null;
    private UILabel usercount_ui = null;

    /// <summary>
    /// Components are added and children looked up once here, so the prefab must contain children
    /// with exactly these names.
    /// </summary>
    void Awake()
    {
        this.band_info_ui = this.gameObject.AddComponent<CBandSlotDefaultInfoUI>();
        this.cover_image = this.gameObject.AddComponent<CWebImage>();

        this.cover_texture = CGameUtility.find_in(this.gameObject, "band_photo001").GetComponent<UITexture>();
        this.grade_ui = CGameUtility.find_in(this.gameObject, "num_grade").GetComponent<UILabel>();
        this.usercount_ui = CGameUtility.find_in(this.gameObject, "num_user").GetComponent<UILabel>();

        CGameUtility.add_button_event(CGameUtility.find_in(this.gameObject, "Button_select"), this.gameObject, "on_select");
    }

    private void on_select()
    {
        // The panel is made visible first, then filled with app members, which the true argument
        // selects.
        CUIManager.get_uimanager().set_visible(UISTATE.BAND_USER_LIST_UI, true);

        CUIManager.get_uimanager().get_object(UISTATE.BAND_USER_LIST_UI).GetComponent<CBandUserListUI>().
            refresh<CRankingSlot>(this.band_info_ui.band, true);
    }

    public override void refresh(CBand band)
    {
        this.band_info_ui.refresh(band);
        this.cover_image.load(this.cover_texture, band.cover_image_url);
        this.usercount_ui.text = CGameUtility.convert_to_comma(band.app_members.Count);
        refresh_ranking_info(band);
    }

    public void refresh_ranking_info(CBand band)
    {
        // Shows 0 when the owner's account id is not among the band's app members.
        this.grade_ui.text = band.get_ranking(CSingleton<CUserManager>.Instance.Owner.account_id).ToString();
    }

    public override void refresh_self()
    {
        refresh_ranking_info(this.band_info_ui.band);
    }

    public override void on_purchase()
    {
    }

    public override void initialize()
    {
    }
}
