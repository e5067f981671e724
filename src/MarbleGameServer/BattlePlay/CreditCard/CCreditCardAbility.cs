namespace MarbleGameServer.BattlePlay.CreditCard
{
    // One ability of a star card, in percent.
    public class CCreditCardAbility
    {
        public COP_CREDITCARD op_credit { get; private set; }
        public short ability { get; private set; }

        public CCreditCardAbility(COP_CREDITCARD op_credit, short ability)
        {
            this.op_credit = op_credit;
            this.ability = ability;
        }
    }
}
