public enum PLAYER_ORDERING_TYPE : byte {
    CARD_CHOSEN = 0,
    TIMEOUT_REQ = 1,
}
