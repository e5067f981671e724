/// <summary>
/// Integer result codes. Generic outcomes sit at 100000–100011: success, unsupported, failure, bad
/// parameters, user cancel, not initialized and not logged in. Account-switch success at 2120xx
/// tells whether LOGIN is still needed (212001) or the account is already logged in (212002).
/// Real-name anti-addiction results at 2170xx report no data, underage or adult.
/// </summary>
public class UnionSDKStatusCode
{
    /**
     * 成功
     */
    public const int SUCCESS = 100000;

    /**
     * 接口不支持
     */
    public const int NONSUPPORT = 100001;

    /**
     * 失败
     */
    public const int FAIL = 100002;

    /**
     * 参数错误
     */
    public const int PARAMS_ERROR = 100003;

    /**
     * 用户取消
     */
    public const int CANCEL = 100004;

    /**
     * 未初始化
     */
    public const int NO_INIT = 100010;
    /**
     * 未登录
     */
    public const int NO_LOGIN = 100011;
    /**
     * 切换账号成功(未提供账号),需要LOGIN
     */
    public const int SWITCH_ACCOUNT_SUCCESS_TO_LOGIN = 212001;
    /**
     * 切换账号成功(提供账号),不需要LOGIN
     */
    public const int SWITCH_ACCOUNT_SUCCESS_AND_LOGIN = 212002;

    /**
     * 防沉迷：未提供实名认证数据
     */
    public const int ANTI_ADDICTION_NO_DATA = 217001;

    /**
     * 防沉迷：实名认证，未成年
     */
    public const int ANTI_ADDICTION_UNDERAGE = 217002;

    /**
     * 防沉迷：实名认证，已成年
     */
    public const int ANTI_ADDICTION_ADULT = 217003;
}
