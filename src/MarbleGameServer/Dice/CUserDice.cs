/*
 * Represents a dice the user owns. pop_diceinfo reads the header fields, builds the dice through
 * the constructor (which resolves refitem from reference data) and then adds one jewel slot per
 * entry. Later packets update it in place: overwrite_slots hands the new slots and the current
 * list to CJewelSlot.overwrite_all, update_level and overwrite_jewel_stats replace single values,
 * and overwrite_ingame_player_specialskills rebuilds the skill list. Both lists are created once
 * in the constructor and not reassigned, so references to them stay current.
 */
using System.Collections.Generic;
using MarbleGameServer.Character;
using MarbleGameServer.ReferenceData;

namespace MarbleGameServer.Dice
{
    // A dice the user owns, with its jewel slots.
    public class CUserDice
    {
        public long dice_idx { get; private set; }
        public RefItem refitem { get; private set; }
        public short level { get; private set; }
        public List<CJewelSlot> jewel_slots { get; private set; }
        public CCharacterStat stat { get; private set; }    // the points its jewels add
        List<RefJewelSpecialSkill> ingame_player_special_skills;

        public CUserDice(short level, long dice_idx, short refitem_id)
        {
            this.level = level;
            this.dice_idx = dice_idx;
            this.refitem = CSingletonMonobehaviour<CGameReferences>.Instance.ref_items[refitem_id];
            this.jewel_slots = new List<CJewelSlot>();
            this.stat = new CCharacterStat();
            this.ingame_player_special_skills = new List<RefJewelSpecialSkill>();
        }

        // Reads: long dice_idx, short refitem_id, short level,
        // byte slot count, then count x (byte slot_number, long jewel_idx; 0: empty slot).
        public static CUserDice pop_diceinfo(CPacketParser parser)
        {
            long dice_idx = (long)parser.pop();
            short refitem_id = (short)parser.pop();
            short level = (short)parser.pop();
            // The constructor runs before the slots are read, so add_jewel_slot has a list to
            // append to.
            CUserDice dice = new CUserDice(level, dice_idx, refitem_id);

            byte slot_count = (byte)parser.pop();
            for (byte i = 0; i < slot_count; ++i)
            {
                byte slot_number = (byte)parser.pop();
                dice.add_jewel_slot(slot_number, (long)parser.pop());
            }
            return dice;
        }

        public void add_jewel_slot(byte slot_number, long jewel_idx)
        {
            this.jewel_slots.Add(new CJewelSlot(slot_number, jewel_idx));
        }

        // False when the slot counts differ.
        public bool overwrite_slots(List<CJewelSlot> slots)
        {
            return CJewelSlot.overwrite_all(slots, this.jewel_slots);
        }

        public void update_level(short level)
        {
            this.level = level;
        }

        public void overwrite_jewel_stats(CCharacterStat stat)
        {
            this.stat = stat;
        }

        // Reads: byte count, then count x short ref jewel special skill idx.
        public void overwrite_ingame_player_specialskills(CPacketParser parser)
        {
            // Clearing first makes the packet the full new list rather than an addition.
            this.ingame_player_special_skills.Clear();
            byte count = (byte)parser.pop();
            for (byte i = 0; i < count; ++i)
            {
                short ref_skill_idx = (short)parser.pop();
                // Each idx is matched by a linear search of the reference skills; when nothing
                // matches, Find's no-match result is added in its place.
                this.ingame_player_special_skills.Add(
                    CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewel_special_skills.Find(obj => obj.idx == ref_skill_idx));
            }
        }

        public List<RefJewelSpecialSkill> get_ingame_player_special_skills()
        {
            // Returns the live list, not a copy, so it changes when the skills are next
            // overwritten.
            return this.ingame_player_special_skills;
        }
    }
}
