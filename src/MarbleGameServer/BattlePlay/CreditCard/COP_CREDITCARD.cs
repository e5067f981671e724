namespace MarbleGameServer.BattlePlay.CreditCard
{
    // The kind of ability a star card gives.
    public enum COP_CREDITCARD : byte
    {
        /// <summary>
        /// Byte-backed; 0 is also this enum's default value.
        /// </summary>
        cop_buy = 0,
    }
}
