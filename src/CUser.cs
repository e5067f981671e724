// The logged-in user.
public class CUser
{
}
