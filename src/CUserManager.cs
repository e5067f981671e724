// Holds the logged-in user (the Owner).
public class CUserManager : CSingleton<CUserManager>
{
    public CUser Owner { get; private set; }
}
