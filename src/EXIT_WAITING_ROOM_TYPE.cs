public enum EXIT_WAITING_ROOM_TYPE : byte {
}
