/*
 * Reads star cards from packets and checks whether a card's abilities are all at their maximum.
 * Both methods resolve indices through the CGameReferences singleton, so its reference tables must
 * be loaded first.
 */
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;

namespace MarbleGameServer.BattlePlay.CreditCard
{
    public class CCreditCardUtil
    {
        // Reads: long creditcard_idx, short ref_creditcard_idx, short ref_charskill_op_idx (0: none),
        // byte ability count, then count x (byte COP_CREDITCARD, short ability in percent).
        public CCreditCard pop_creditcardinfo(CPacketParser parser)
        {
            CGameReferences refs = CSingletonMonobehaviour<CGameReferences>.Instance;
            // Each pop unboxes to the exact type that was sent, so the casts and their order must
            // match the packet.
            long creditcard_idx = (long)parser.pop();
            short ref_creditcard_idx = (short)parser.pop();
            short ref_charskill_op_idx = (short)parser.pop();
            RefCharSkillOp skill_op = null;
            if (ref_charskill_op_idx != 0)
            {
                skill_op = refs.ref_charskill_ops[ref_charskill_op_idx];
            }

            // The count is a byte, so a card carries at most 255 abilities.
            byte ability_count = (byte)parser.pop();
            List<CCreditCardAbility> abilities = new List<CCreditCardAbility>(ability_count);
            for (byte i = 0; i < ability_count; ++i)
            {
                // Each ability takes two pops, its type and then its value.
                COP_CREDITCARD op_credit = (COP_CREDITCARD)(byte)parser.pop();
                abilities.Add(new CCreditCardAbility(op_credit, (short)parser.pop()));
            }
            return new CCreditCard(creditcard_idx, refs.ref_creditcards[ref_creditcard_idx], skill_op, abilities);
        }

        // True when every ability of the card has reached its highest value.
        public bool is_max_ability(CCreditCard card)
        {
            // A card with no abilities never counts as maxed; TrueForAll alone would return true
            // for an empty list.
            if (card.abilities.Count == 0)
            {
                return false;
            }
            // Each ability is compared with the max_ability of its own COP_CREDITCARD entry; for
            // example, 80 against a maximum of 100 makes the whole result false.
            return card.abilities.TrueForAll(obj =>
                obj.ability >= CSingletonMonobehaviour<CGameReferences>.Instance.ref_creditcard_feature[obj.op_credit].max_ability);
        }
    }
}
