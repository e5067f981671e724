using MarbleGameServer.Character;

// One stat line of a stat panel.
public interface IStat
{
    void refresh(CHARACTER_STAT stat, short point_val);
}
