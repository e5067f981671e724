/// <summary>
/// Keys of HardcodingDatas.color_datas, which holds a colour for both members.
/// </summary>
public enum HARDCODING_COLOR : byte {
    MONEY_GRAY = 0,
    MONEY_GREEN = 1,
}
