using System.Collections.Generic;

// Every user the client knows from the rankings and the bands, once per user id.
public class CSocialManager : CSingletonMonobehaviour<CSocialManager>
{
    Dictionary<string, CRankingSlotData> users = new Dictionary<string, CRankingSlotData>();

    // The latest data of a user replaces the one kept before.
    public void add_unique_user(CRankingSlotData user)
    {
        this.users[user.user_id] = user;
    }

    public CRankingSlotData find_user(string user_id)
    {
        CRankingSlotData user;
        this.users.TryGetValue(user_id, out user);
        return user;
    }
}
