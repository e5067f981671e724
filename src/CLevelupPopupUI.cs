/*
 * A single level-up popup serves making level, account level and VIP level. initialize must be
 * called first with the type. It binds the before and after widgets: sprites for making level, and
 * labels shared by account and VIP level. The matching refresh method must then be used. on_ok
 * closes the popup and, for account and VIP level-ups, opens the account reward or VIP reward
 * popup next.
 */
using UnityEngine;

public class CLevelupPopupUI : MonoBehaviour
{
    public enum LEVELUP_TYPE : byte
    {
        MAKING_LEVEL,
        ACCOUNT_LEVEL,
        VIP_LEVEL,
    }
    /// <summary>
    /// Set by initialize and read by on_ok to choose the follow-up popup.
    /// </summary>
    LEVELUP_TYPE levelup_type;

    /// <summary>
    /// initialize binds only the pair for its type, so the pair for the other kind stays unbound
    /// unless set earlier, and calling that kind's refresh method then throws.
    /// </summary>
    UISprite prev_making_level;
    UISprite current_making_level;

    UILabel prev_account_level;
    UILabel current_account_level;

    UILabel title_ui;

    void Awake()
    {
        GameObject root = CGameUtility.find_in(this.gameObject, "common");

        CGameUtility.add_button_event(CGameUtility.find_in(root, "Button_ok"), this.gameObject, "on_ok");

        title_ui = CGameUtility.find_in(root, "Label_title").GetComponent<UILabel>();
    }

    #region User Interface
    void on_ok()
    {
        switch (levelup_type)
        {
            case LEVELUP_TYPE.MAKING_LEVEL:
                NGUITools.SetActive(this.gameObject, false);
                break;
            case LEVELUP_TYPE.ACCOUNT_LEVEL:
                {
                    NGUITools.SetActive(this.gameObject, false);

                    CUIManager.get_uimanager().set_visible(UISTATE.ACCOUNT_LEVELUP_REWARD, true);
                    CUIManager.get_uimanager().get_object(UISTATE.ACCOUNT_LEVELUP_REWARD).GetComponent<CLevelupRewardUI>().refresh();
                }
                break;
            case LEVELUP_TYPE.VIP_LEVEL:
                {
                    NGUITools.SetActive(this.gameObject, false);

                    CUIManager.get_uimanager().set_visible(UISTATE.POPUP_VIP_REWARD, true);
                    // The VIP reward shown is the one RefVipData.find_vip gives for the player's
                    // current vip_point.
                    var vip_reward = MarbleGameServer.ReferenceData.RefVipData.find_vip(CSingleton<CUserManager>.Instance.Owner.vip_point);
                    CUIManager.get_uimanager().get_object(UISTATE.POPUP_VIP_REWARD).GetComponent<CVipRewardUI>().refresh(vip_reward);
                }
                break;
        }
    }
    #endregion

    public void initialize(LEVELUP_TYPE type)
    {
        this.levelup_type = type;

        GameObject common = CGameUtility.find_in(gameObject, "common");

        // Both level kinds use children named num_lv01 and num_lv02; only the component type
        // differs, with sprites for making level and labels for the others.
        switch (levelup_type)
        {
            case LEVELUP_TYPE.MAKING_LEVEL:
                prev_making_level = CGameUtility.find_in(common, "num_lv01").GetComponent<UISprite>();
                current_making_level = CGameUtility.find_in(common, "num_lv02").GetComponent<UISprite>();
                break;
            case LEVELUP_TYPE.ACCOUNT_LEVEL:
            case LEVELUP_TYPE.VIP_LEVEL:
                prev_account_level = CGameUtility.find_in(common, "num_lv01").GetComponent<UILabel>();
                current_account_level = CGameUtility.find_in(common, "num_lv02").GetComponent<UILabel>();
                break;
        }

    }

    #region User Interface
    public void refresh_making_level(short prev_level, short current_level)
    {
        // Each level is matched by value in ref_making_levels, and the overload below does the
        // display.
        var ref_prev_making_level = CSingletonMonobehaviour<CGameReferences>.Instance.ref_making_levels.Find(obj => { return obj.level == prev_level; });
        var ref_current_making_level = CSingletonMonobehaviour<CGameReferences>.Instance.ref_making_levels.Find(obj => { return obj.level == current_level; });

        refresh_making_level(ref_prev_making_level, ref_current_making_level);
    }

    public void refresh_making_level(MarbleGameServer.ReferenceData.RefMakingLevel ref_prev_making_level, MarbleGameServer.ReferenceData.RefMakingLevel ref_current_making_level)
    {
        prev_making_level.spriteName = ref_prev_making_level.resource_big;
        prev_making_level.MakePixelPerfect();

        current_making_level.spriteName = ref_current_making_level.resource_big;
        current_making_level.MakePixelPerfect();

        // Only the making-level popup changes its title, using the new level's text.
        title_ui.text = ref_current_making_level.text;
    }

    public void refresh_account_level(int prev_account_exp, int current_account_exp)
    {
        // Levels are derived from experience totals, so one call can show a jump of several
        // levels.
        prev_account_level.text = MarbleGameServer.ReferenceData.RefLevel.find_level(prev_account_exp).level.ToString();
        current_account_level.text = MarbleGameServer.ReferenceData.RefLevel.find_level(current_account_exp).level.ToString();
    }

    public void refresh_vip_level(short prev_level, short current_level)
    {
        // VIP levels reuse the account labels, which initialize binds for VIP_LEVEL too.
        prev_account_level.text = prev_level.ToString();
        current_account_level.text = current_level.ToString();
    }
    #endregion
}
