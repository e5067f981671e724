using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// The owner's bands, from the Band SDK (Android), which answers by messages to this object with JSON text.
public class CBandManager : CSingletonMonobehaviour<CBandManager>
{
    List<CBand> bands = new List<CBand>();
    CBand invitation_band;

    public bool is_empty()
    {
        return this.bands.Count <= 0;
    }

    // Asks the Band SDK for the band's members who do not play yet: on_load_band_invitation_userlist.
    public void load_band_invitation_userlist(CBand band)
    {
        this.invitation_band = band;
        CAndroidManager.Call("load_band_invitation_userlist", band.band_key);
    }

    // The owner's bands after the Band login:
    // [{"band_key", "name", "cover_image_url", "member_count", "app_members": [user, ...]}, ...]
    void on_load_bands(string json)
    {
        this.bands.Clear();
        foreach (Hashtable obj in (ArrayList)MiniJSON.jsonDecode(json))
        {
            CBand band = new CBand((string)obj["band_key"], Convert.ToInt32(obj["member_count"]), (string)obj["cover_image_url"], (string)obj["name"]);
            foreach (Hashtable user in (ArrayList)obj["app_members"])
            {
                string user_key = (string)user["user_key"];
                CRankingSlotData.SLOT_USER_TYPE type = (user_key == CSingleton<CUserManager>.Instance.Owner.account_id)
                    ? CRankingSlotData.SLOT_USER_TYPE.ME : CRankingSlotData.SLOT_USER_TYPE.IN_MY_CIRCLE;
                band.add_app_member(new CRankingSlotData(user_key, (string)user["name"], (string)user["profile_image_url"], type));
            }
            band.refresh_ranking();
            this.bands.Add(band);
        }
    }

    // The members of the band asked who do not play yet: [{"user_key", "name", "profile_image_url"}, ...];
    // shown in the invitation list, where each row's button invites its user.
    void on_load_band_invitation_userlist(string json)
    {
        foreach (Hashtable user in (ArrayList)MiniJSON.jsonDecode(json))
        {
            this.invitation_band.add_not_app_member(new CRankingSlotData((string)user["user_key"], (string)user["name"],
                (string)user["profile_image_url"], CRankingSlotData.SLOT_USER_TYPE.NOT_IN_MY_CIRCLE));
        }

        CUIManager.get_uimanager().set_visible(UISTATE.BAND_INVITE_USER_LIST_UI, true);
        CUIManager.get_uimanager().get_object(UISTATE.BAND_INVITE_USER_LIST_UI).GetComponent<CBandUserListUI>()
            .refresh<CRankingSlot>(this.invitation_band, false);
    }
}
