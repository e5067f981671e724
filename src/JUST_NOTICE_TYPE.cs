/// <summary>
/// Byte-backed notice types, the keys of HardcodingDatas.player_notice_sprite_names.
/// </summary>
public enum JUST_NOTICE_TYPE : byte {
    STUN = 0,
}
