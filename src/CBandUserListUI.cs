/*
 * A popup listing a band's members. Both initialize methods must run before refresh or
 * refresh_user_slot, because they create the header slot and the ranking list those methods use.
 * Each type parameter chooses the component that fills the header or the rows.
 */
using UnityEngine;

public class CBandUserListUI : MonoBehaviour
{
    private CScrollItemSlot bandinfo_ui = null;
    private CRankingListUI ranking_ui = null;
    
    public void initialize_band_slot<T>() where T : CScrollItemSlot
    {
        GameObject common = CGameUtility.find_in(this.gameObject, "common");

        this.bandinfo_ui = CGameUtility.find_in(common, "my_band").AddComponent<T>();
        CGameUtility.add_button_event(CGameUtility.find_in(this.bandinfo_ui.gameObject, "Button_close"), this.gameObject, "on_close");
    }

    public void initialize_user_slot<T>() where T : CScrollItemSlot
    {
        GameObject common = CGameUtility.find_in(this.gameObject, "common");

        this.ranking_ui = common.AddComponent<CRankingListUI>();
        this.ranking_ui.initialize<T>("panel_user_list", "Panel_scroll_area_user_list", "button_user_", string.Empty);
    }

    private void on_close()
    {
        // Closing also hides the invite user list state, whichever of the two is showing.
        CUIManager.get_uimanager().set_visible(UISTATE.BAND_USER_LIST_UI, false);
        CUIManager.get_uimanager().set_visible(UISTATE.BAND_INVITE_USER_LIST_UI, false);
    }

    public void refresh<T>(CBand band, bool is_app_members) where T : CScrollItemSlot
    {
        this.bandinfo_ui.refresh(band);
        // true lists app members and false lists members without the app; the scroll position is
        // reset after the new rows are set.
        if (is_app_members)
            this.ranking_ui.refresh<T>(band.app_members, null, true);
        else
            this.ranking_ui.refresh<T>(band.not_app_members, null, true);

        this.ranking_ui.reset_position();
    }

    public void refresh_user_slot(string user_key)
    {
        this.ranking_ui.refresh_user_slot(user_key);
    }
}
