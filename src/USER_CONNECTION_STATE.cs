/// <summary>
/// Connection state as int: COMMON is 0, PROPOSE_JOB is 1.
/// </summary>
public enum USER_CONNECTION_STATE : int {
    COMMON = 0,
    PROPOSE_JOB = 1,
}
