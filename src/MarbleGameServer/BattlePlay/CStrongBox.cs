namespace MarbleGameServer.BattlePlay
{
    // A player's money during a battle; players of a team that shares assets share one box.
    public class CStrongBox
    {
        public long Money { get; private set; }

        public void update_money(long money)
        {
            this.Money = money;
        }

        public void clear()
        {
            this.Money = 0;
        }
    }
}
