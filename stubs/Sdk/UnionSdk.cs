// Stand-in for the Union SDK's payment classes (China billing). They only carry the values the
// game sets; the Java objects they would hand over are stand-ins too. Nothing is ever paid here.
using System.Collections.Generic;
using UnityEngine;

public class PayInfo
{
    public Dictionary<string, object> values = new Dictionary<string, object>();
    public void setItemId(string id) { values["itemId"] = id; }
    public void setItemName(string name) { values["itemName"] = name; }
    public void setItemCount(int count) { values["itemCount"] = count; }
    public void setItemPrice(int price) { values["itemPrice"] = price; }
    public void setItemDescription(string description) { values["itemDescription"] = description; }
    public void setBackInfo(string info) { values["backInfo"] = info; }
    public void setPayNoticeUrl(string url) { values["payNoticeUrl"] = url; }
    public void setChannelUserInfo(AndroidJavaObject info) { values["channelUserInfo"] = info; }
    public AndroidJavaObject getJavaPayInfo() { return new AndroidJavaObject("com.union.sdk.PayInfo"); }
}

public class RoleInfo
{
    public Dictionary<string, string> values = new Dictionary<string, string>();
    public void setRoleId(string id) { values["roleId"] = id; }
    public void setRoleName(string name) { values["roleName"] = name; }
    public void setZoneId(string id) { values["zoneId"] = id; }
    public AndroidJavaObject getJavaRoleInfo() { return new AndroidJavaObject("com.union.sdk.RoleInfo"); }
}

public class UserInfo
{
    public AndroidJavaObject role_info;
    public void setGameRoleInfo(AndroidJavaObject info) { role_info = info; }
    public AndroidJavaObject getJavaUserInfo() { return new AndroidJavaObject("com.union.sdk.UserInfo"); }
}
