using System.Collections.Generic;
using MarbleGameServer.ReferenceData;

namespace MarbleGameServer.Character
{
    // A character card the user owns.
    public class CCharacter
    {
        public long char_idx { get; private set; }
        public RefItem refitem { get; private set; }
        public byte grade { get; private set; }
        public int exp_level { get; private set; }    // experience; RefCharacterLevel.find_level gives the level
        public CCharacterStat stat { get; private set; }
        List<CPassiveSkill> passiveskills;

        // Reads: long char_idx, short refitem_id, byte grade, int exp_level, the stat (CCharacterStat.pop_stat),
        // byte passive skill count, then count x (short ref_passive_skill_idx, byte CHARACTER_STAT, short point).
        public static CCharacter pop_character_info(CPacketParser parser)
        {
            long char_idx = (long)parser.pop();
            short refitem_id = (short)parser.pop();
            byte grade = (byte)parser.pop();
            int exp_level = (int)parser.pop();
            CCharacterStat stat = CCharacterStat.pop_stat(parser);

            byte passive_count = (byte)parser.pop();
            List<CPassiveSkill> passiveskills = new List<CPassiveSkill>(passive_count);
            for (byte i = 0; i < passive_count; ++i)
            {
                short ref_passive_skill_idx = (short)parser.pop();
                CHARACTER_STAT passive_stat = (CHARACTER_STAT)(byte)parser.pop();
                passiveskills.Add(new CPassiveSkill(ref_passive_skill_idx, passive_stat, (short)parser.pop()));
            }

            CCharacter character = new CCharacter();
            character.overwrite(char_idx, refitem_id, grade, exp_level, stat, passiveskills);
            return character;
        }

        public void overwrite(long char_idx, short refitem_id, byte grade, int exp_level, CCharacterStat stat, List<CPassiveSkill> passiveskills)
        {
            this.char_idx = char_idx;
            this.refitem = CSingletonMonobehaviour<CGameReferences>.Instance.ref_items[refitem_id];
            this.grade = grade;
            this.exp_level = exp_level;
            this.stat = stat;
            this.passiveskills = new List<CPassiveSkill>(passiveskills);
        }

        public List<CPassiveSkill> get_passiveskills()
        {
            return this.passiveskills;
        }
    }
}
