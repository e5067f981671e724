// 공지된 미션을 누군가 이미 성공했는지 (새 미션이 공지되거나 취소되면 다시 false)
public class CMissionSuccessInfo
{
    private bool succeeded;

    public bool is_succeeded()
    {
        return succeeded;
    }

    public void success(byte player_index)
    {
        succeeded = true;
    }

    public void canceled()
    {
        succeeded = false;
    }
}
