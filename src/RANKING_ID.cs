/// <summary>
/// A byte-sized enum with one member, NATION_TOTAL_REVENUE, valued 0.
/// </summary>
public enum RANKING_ID : byte {
    NATION_TOTAL_REVENUE = 0,
}
