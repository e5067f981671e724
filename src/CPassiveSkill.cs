using MarbleGameServer.Character;
using MarbleGameServer.ReferenceData;

// A passive skill a character has opened: the stat it raises and by how many points.
public class CPassiveSkill
{
    public CPassiveSkill(RefPassiveSkill refpassive_skill, CHARACTER_STAT stat, short point)
    {
        this.refpassive_skill = refpassive_skill;
        this.stat = stat;
        this.point = point;
    }

    public RefPassiveSkill refpassive_skill { get; private set; }
    public CHARACTER_STAT stat { get; private set; }
    public short point { get; private set; }
}
