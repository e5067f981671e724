/// <summary>
/// Sound type as int: FX is 0, BGM is 1.
/// </summary>
public enum SOUND_TYPE : int {
    FX = 0,
    BGM = 1,
}
