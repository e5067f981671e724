using UnityEngine;

// The national flag beside a user in a ranking row; hidden when the user's country is unknown.
public class CUserFlagUI : MonoBehaviour
{
    UISprite flag_ui;
    RefNationalFlag refflag;

    void Awake()
    {
        flag_ui = CGameUtility.find_in(gameObject, "user_flag").GetComponent<UISprite>();
    }

    public void refresh(string user_id)
    {
        CRankingSlotData user = CSingletonMonobehaviour<CSocialManager>.Instance.find_user(user_id);
        refflag = (user == null) ? null : RefNationalFlag.find(user.national_flag_idx);
        if (refflag != null)
        {
            flag_ui.spriteName = refflag.resource;
            flag_ui.MakePixelPerfect();
        }
    }

    public void set_visible(bool flag)
    {
        NGUITools.SetActive(flag_ui.gameObject, flag && refflag != null);
    }
}
