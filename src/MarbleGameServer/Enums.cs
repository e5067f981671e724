namespace MarbleGameServer
{
    public class Enums
    {
        // What a player chooses when entering a battle; on the wire as byte.
        public class SELECTABLES
        {
            public enum BATTLE_STYLE : byte
            {
                INDIVIDUAL = 0,
                TEAM_SHARING_ASSETS = 1,
            }

            public enum ROOM_MODE : byte
            {
                TUTORIAL = 0,
                STAGE_MODE = 1,     // ENTER_STAGEMODE_REQ
                MULTIPLAY_MODE = 2,
            }
        }
    }
}
