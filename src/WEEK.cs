/// <summary>
/// Week selector as byte: THISWEEK is 0, LASTWEEK is 1.
/// </summary>
public enum WEEK : byte {
    THISWEEK = 0,
    LASTWEEK = 1,
}
