// Stand-in for the Band SDK (the Android plug-in of the Band social service, reached through the game's Java side):
// it answers in the JSON text that the SDK's callbacks bring, with bands of its own. The user asking and some of the
// stand-in players of the rankings play the game; a few members do not. There is no Band sign-in here.
using System.Collections;
using System.Linq;

public static class BandSdk
{
    // band key, name, the members who play (the rankings' user keys), the members who do not
    static readonly string[][] bands =
    {
        new[] { "band_marble", "Marble Lovers", "mina joon ari bora", "yuna tae" },
        new[] { "band_office", "Office Friends", "sora leo chen", "minsu" },
    };

    // The user's bands: [{"band_key", "name", "cover_image_url", "member_count", "app_members": [user, ...]}, ...]
    public static string load_bands(string user_key, string user_name)
    {
        ArrayList list = new ArrayList();
        foreach (string[] band in bands)
        {
            ArrayList app_members = new ArrayList { user(user_key, user_name) };
            app_members.AddRange(band[2].Split(' ').Select(obj => user(obj, null)).ToArray());
            list.Add(new Hashtable { { "band_key", band[0] }, { "name", band[1] }, { "cover_image_url", "http://band.example/" + band[0] + ".png" },
                { "member_count", app_members.Count + band[3].Split(' ').Length }, { "app_members", app_members } });
        }
        return MiniJSON.jsonEncode(list);
    }

    // The band's members who do not play: [{"user_key", "name", "profile_image_url"}, ...]
    public static string load_band_invitation_userlist(string band_key)
    {
        string[] band = bands.First(obj => obj[0] == band_key);
        return MiniJSON.jsonEncode(new ArrayList(band[3].Split(' ').Select(obj => user(obj, null)).ToArray()));
    }

    static Hashtable user(string user_key, string name)
    {
        return new Hashtable { { "user_key", user_key }, { "name", name ?? char.ToUpper(user_key[0]) + user_key.Substring(1) },
            { "profile_image_url", "http://profile.example/" + user_key + ".png" } };
    }
}
