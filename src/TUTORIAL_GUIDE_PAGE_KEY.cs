/// <summary>
/// Eight int tutorial guide page keys numbered 0 to 7, TUTO_MAIN first.
/// </summary>
public enum TUTORIAL_GUIDE_PAGE_KEY : int {
    TUTO_MAIN = 0,
    TUTO_CHAR = 1,
    TUTO_DICE = 2,
    TUTO_JEWEL = 3,
    TUTO_CHANNEL = 4,
    TUTO_MODE = 5,
    TUTO_CHAR_GACHA = 6,
    TUTO_JEWEL_GACHA = 7,
}
