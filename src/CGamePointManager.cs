using System.Collections.Generic;

// The users the owner has already given a heart (game point) to.
public class CGamePointManager
{
    List<string> given_users = new List<string>();

    public bool is_exist_in_given_user(string user_id)
    {
        return this.given_users.Contains(user_id);
    }

    public void add_given_user(string user_id)
    {
        this.given_users.Add(user_id);
    }
}
