/*
 * Builds one star-card ability row from a table row's named text fields. Each value is parsed in
 * the constructor, so a missing key, a bad number or an unknown enum name throws there and no
 * object is made.
 */
using System;
using System.Collections.Generic;
using MarbleGameServer.BattlePlay.CreditCard;

namespace MarbleGameServer.ReferenceData
{
    // The name of a star-card ability.
    public class RefCreditcardFeature
    {
        public RefCreditcardFeature(Dictionary<string, string> param)
        {
            // Enum.Parse takes either a member name, matched with case, or a number written as
            // text.
            this.op_credit = (COP_CREDITCARD)Enum.Parse(typeof(COP_CREDITCARD), param["op_credit"]);
            this.feature_name = param["feature_name"];
            this.max_ability = short.Parse(param["max_ability"]);
        }

        public COP_CREDITCARD op_credit { get; private set; }
        public string feature_name { get; private set; }
        public short max_ability { get; private set; }
    }
}
