using MarbleGameServer.ReferenceData;
using UnityEngine;

// The One SDK's sign-in, used on Android: the platform calls CGameMain back when it is done.
public class CMirotraOneSdkHelper : CSingletonMonobehaviour<CMirotraOneSdkHelper>
{
    public void login()
    {
        CAndroidManager.Call("login_to_onesdk");
    }

    public void payment(RefTicket refticket)
    {
        CAndroidManager.Call("payment_to_onesdk", refticket.product_id[MARKET_ID.CHINA_ONESDK], (int)(refticket.buy_cash * 100));
    }
}
