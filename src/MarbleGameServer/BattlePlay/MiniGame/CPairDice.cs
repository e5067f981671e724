/*
 * Holds the two face values of one dice roll as shorts, set by the constructor and read-only
 * outside the class.
 */
namespace MarbleGameServer.BattlePlay.MiniGame
{
    // The two dice of one roll.
    public class CPairDice
    {
        public CPairDice(short number1, short number2)
        {
            this.number1 = number1;
            this.number2 = number2;
        }

        public short number1 { get; private set; }
        public short number2 { get; private set; }
    }
}
