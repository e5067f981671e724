// Stand-in for the Google+ share (the share dialog that the game's Java side opens on Android): nothing comes back to
// the game; the text the player would share is logged.
public static class GooglePlusShare
{
    public static void share(string text)
    {
        UnityEngine.Debug.Log("[gplus] share: " + text);
    }
}
