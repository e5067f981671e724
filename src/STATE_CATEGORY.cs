/// <summary>
/// Three int state categories: READY 0, SIGNIN_REQUIRED 1, CONNECT_GATEWAY 2.
/// </summary>
public enum STATE_CATEGORY : int {
    READY = 0,
    SIGNIN_REQUIRED = 1,
    CONNECT_GATEWAY = 2,
}
