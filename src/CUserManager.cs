// Holds the logged-in user (the Owner).
public class CUserManager : CSingleton<CUserManager>
{
    /// <summary>
    /// It is null until create_owner runs and again after remove_owner.
    /// </summary>
    public CUser Owner { get; private set; }

    public void create_owner(string account_id, string plchid, string nickname)
    {
        // Any earlier owner is replaced outright.
        Owner = new CUser(account_id, plchid, nickname);
    }

    public void remove_owner()
    {
        Owner = null;
    }
}
