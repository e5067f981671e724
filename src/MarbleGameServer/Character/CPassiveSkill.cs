using MarbleGameServer.ReferenceData;

namespace MarbleGameServer.Character
{
    // A passive skill of a character card: extra points on one stat.
    public class CPassiveSkill
    {
        public RefPassiveSkill refpassive_skill { get; private set; }
        public CHARACTER_STAT stat { get; private set; }
        public short point { get; private set; }

        public CPassiveSkill(short ref_passive_skill_idx, CHARACTER_STAT stat, short point)
        {
            this.refpassive_skill = CSingletonMonobehaviour<CGameReferences>.Instance.ref_passive_skills[ref_passive_skill_idx];
            this.stat = stat;
            this.point = point;
        }
    }
}
