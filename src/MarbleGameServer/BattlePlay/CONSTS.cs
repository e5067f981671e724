namespace MarbleGameServer.BattlePlay
{
    public class CONSTS
    {
        // How a player left a battle. The client only names the type (CNetworkManager.cs).
        public enum EXIT_STATUS_TYPE : byte
        {
        }
    }
}
