namespace MarbleGameServer.Character
{
    // A player's seat in a battle room, as the server counts it.
    public class CPlayer
    {
        public byte PlayerIndex { get; private set; }
        public byte AllianceIndex { get; private set; }

        public CPlayer(byte player_index, byte alliance_index)
        {
            this.PlayerIndex = player_index;
            this.AllianceIndex = alliance_index;
        }
    }
}
