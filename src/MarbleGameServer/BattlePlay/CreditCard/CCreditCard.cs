/*
 * Holds one star card as CCreditCardUtil reads it from a packet: its index, reference data,
 * optional character skill operation and ability list. All of these are set only in the
 * constructor, because the setters are private.
 */
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;

namespace MarbleGameServer.BattlePlay.CreditCard
{
    // A star card: its look, the character skill it may carry and its abilities.
    public class CCreditCard
    {
        public long creditcard_idx { get; private set; }
        public RefCreditCard refcredit_info { get; private set; }
        public RefCharSkillOp refcharskill_op { get; private set; }   // null: no character skill
        public List<CCreditCardAbility> abilities { get; private set; }

        public CCreditCard(long creditcard_idx, RefCreditCard refcredit_info, RefCharSkillOp refcharskill_op, List<CCreditCardAbility> abilities)
        {
            this.creditcard_idx = creditcard_idx;
            this.refcredit_info = refcredit_info;
            this.refcharskill_op = refcharskill_op;
            this.abilities = abilities;
        }

        /// <summary>
        /// This returns true exactly when the constructor was given a non-null skill operation.
        /// </summary>
        public bool has_skillop()
        {
            return this.refcharskill_op != null;
        }
    }
}
