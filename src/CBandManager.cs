using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The owner's bands, from the Band SDK (Android), which answers by messages to this object with JSON text;
// elsewhere the Band SDK stand-in answers at once. The members' ranking points come from the game server.
public class CBandManager : CSingletonMonobehaviour<CBandManager>
{
    const int USERS_PER_POINT_REQ = 50;     // a packet holds 255 values

    public List<CBand> bands = new List<CBand>();
    List<CRankingSlotData> app_users = new List<CRankingSlotData>();
    CBand invitation_band;

    public bool is_empty()
    {
        return this.bands.Count <= 0;
    }

    // After the login: on Android the Band SDK sends the owner's bands itself (on_load_bands).
    public void load_bands()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            CUser owner = CSingleton<CUserManager>.Instance.Owner;
            on_load_bands(BandSdk.load_bands(owner.account_id, owner.nickname));
        }
    }

    // Asks the Band SDK for the band's members who do not play yet: on_load_band_invitation_userlist.
    public void load_band_invitation_userlist(CBand band)
    {
        this.invitation_band = band;
        if (Application.platform == RuntimePlatform.Android)
        {
            CAndroidManager.Call("load_band_invitation_userlist", band.band_key);
        }
        else
        {
            on_load_band_invitation_userlist(BandSdk.load_band_invitation_userlist(band.band_key));
        }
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

        // the members' points, asked page by page
        this.app_users = this.bands.SelectMany(obj => obj.app_members).GroupBy(obj => obj.user_id).Select(obj => obj.First()).ToList();
        request_points(1);
    }

    void request_points(int page)
    {
        int max_page = (this.app_users.Count + USERS_PER_POINT_REQ - 1) / USERS_PER_POINT_REQ;
        if (page <= max_page)
        {
            CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_friend_rankingpoint_req(this.app_users, page, max_page, USERS_PER_POINT_REQ);
        }
    }

    // pops: int current_page, int max_page, byte n, n x (string user_key, long ranking point, short level);
    // after the last page each band's members are ranked by their points
    public void on_friends_ranking_point_ack(Dictionary<byte, object> data)
    {
        CPacketParser parser = CPacketParser.create(data);
        int current_page = (int)parser.pop();
        int max_page = (int)parser.pop();
        byte count = (byte)parser.pop();
        for (byte i = 0; i < count; ++i)
        {
            string user_key = (string)parser.pop();
            long point = (long)parser.pop();
            short level = (short)parser.pop();
            this.bands.ForEach(obj => obj.update_user_score(user_key, point, level));
        }
        parser.destroy();

        if (current_page < max_page)
        {
            request_points(current_page + 1);
            return;
        }
        foreach (CBand band in this.bands)
        {
            band.app_members.Sort((a, b) => b.score_int.CompareTo(a.score_int));
            band.refresh_ranking();
        }
    }

    // The members of the band asked who do not play yet: [{"user_key", "name", "profile_image_url"}, ...];
    // shown in the invitation list, where each row's button invites its user.
    void on_load_band_invitation_userlist(string json)
    {
        this.invitation_band.not_app_members.Clear();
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
