using System.Collections.Generic;

// Sounds by name: which ones are playing, at the volume the options give.
public static class CSoundUtility
{
    static HashSet<string> playing = new HashSet<string>();

    public static float volume = 1.0f;

    public static void play(string sound_id)
    {
        if (volume > 0)
        {
            playing.Add(sound_id);
        }
    }

    public static void stop(string sound_id)
    {
        playing.Remove(sound_id);
    }

    public static void stop_all()
    {
        playing.Clear();
    }
}
