/*
 * Holds one band's key, member count, cover URL and name, plus two member lists: app users, whose
 * list order serves as the ranking, and users without the app. Adding an app member also registers
 * it with the social manager. Score updates apply only to app members, and ranks are read from or
 * assigned by list position.
 */
using System.Collections.Generic;

public class CBand
{
    public string band_key { get; private set; }

    public int member_count { get; private set; }

    public string cover_image_url { get; private set; }

    public string name { get; private set; }

    public List<CRankingSlotData> app_members { get; private set; }

    public List<CRankingSlotData> not_app_members { get; private set; }

    public CBand(string band_key, int member_count, string cover_image_url, string name)
    {
        this.band_key = band_key;
        this.member_count = member_count;
        this.cover_image_url = cover_image_url;
        this.name = name;

        this.app_members = new List<CRankingSlotData>();
        not_app_members = new List<CRankingSlotData>();
    }

    /// <summary>
    /// Unlike add_not_app_member, this also passes the user to the social manager's
    /// add_unique_user.
    /// </summary>
    public void add_app_member(CRankingSlotData user)
    {
        this.app_members.Add(user);
        CSingletonMonobehaviour<CSocialManager>.Instance.add_unique_user(user);
    }

    public void add_not_app_member(CRankingSlotData user)
    {
        this.not_app_members.Add(user);
    }

    /// <summary>
    /// An unknown key is ignored, and the list is not re-sorted, so rank positions stay unchanged.
    /// </summary>
    public void update_user_score(string user_key, long point, System.Int16 level)
    {
        CRankingSlotData user = this.app_members.Find((obj) => { return obj.user_id == user_key; });

        if (user != null)
        {
            user.update_score(point);
            user.update_level(level);
        }
    }

    /// <summary>
    /// The rank is the 1-based list position, so the third app member gets 3; 0 means the key is
    /// not among the app members.
    /// </summary>
    public int get_ranking(string user_key)
    {
        for (int i = 0; i < this.app_members.Count; ++i)
        {
            if (this.app_members[i].user_id == user_key)
                return i + 1;
        }

        return 0;
    }

    public void refresh_ranking()
    {
        for (int i = 0; i < this.app_members.Count; ++i)
        {
            this.app_members[i].change_ranking(i + 1);
        }
    }
}
