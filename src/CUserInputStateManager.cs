// Whether the user may start a request: one at a time until its reply.
public class CUserInputStateManager : CSingleton<CUserInputStateManager>
{
    USERINPUT_STATE state = USERINPUT_STATE.IDLE;

    public bool is_idle()
    {
        return state == USERINPUT_STATE.IDLE;
    }

    public void on_request()
    {
        state = USERINPUT_STATE.WAITING_FOR_REPLY;
    }

    public void clear()
    {
        state = USERINPUT_STATE.IDLE;
    }
}
