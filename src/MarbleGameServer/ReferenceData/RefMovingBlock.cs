namespace MarbleGameServer.ReferenceData
{
    // A block that moves around the board.
    public class RefMovingBlock
    {
        // the side of the board a moving block faces; no code names a side yet
        public enum MOVING_SIDE : byte
        {
        }
    }
}
