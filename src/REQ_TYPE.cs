public enum REQ_TYPE : byte {
}
