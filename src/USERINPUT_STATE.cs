/// <summary>
/// Input state as int: IDLE is 0, WAITING_FOR_REPLY is 1.
/// </summary>
public enum USERINPUT_STATE : int {
    IDLE = 0,
    WAITING_FOR_REPLY = 1,
}
