namespace MarbleGameServer.BattlePlay.Moving
{
    // A point on a moving path. The client only names the type (CItemShopListener.cs).
    public class Point
    {
    }
}
