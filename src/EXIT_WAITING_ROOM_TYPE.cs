public enum EXIT_WAITING_ROOM_TYPE : byte {
    CANCEL = 0,     // the player leaves before the match
}
