using UnityEngine;
using System.Collections;
using MarbleGameServer.ReferenceData;

/// <summary>
/// 상품 구매, 구매 이후의 과정을 관리(소비)
/// </summary>
public class CBillingManager : CSingletonMonobehaviour<CBillingManager>
{
	public CBillingManager ()
	{

	}

	/// <summary>
	/// Builds the Java-side pay request; the GOOGLE_EU product id is used as both item id and back
	/// info.
	/// </summary>
	AndroidJavaObject getPayInfo(RefTicket refticket)
	{
		PayInfo payInfo = new PayInfo();
		
		//상품ID
		payInfo.setItemId(refticket.product_id[MARKET_ID.GOOGLE_EU]);
		//상품이름
		payInfo.setItemName(refticket.text);
		//상품 개수
		payInfo.setItemCount(1);
		//상품 가격(정수 단위: 분)
		payInfo.setItemPrice((int)(refticket.buy_cash * 100));
		
		//상품 설명
		payInfo.setItemDescription(refticket.text);
		//게임 서버가 결제 결과 통지를 받을 때 함께 전달되는 파라미터
		payInfo.setBackInfo(refticket.product_id[MARKET_ID.GOOGLE_EU]);
		//결제 결과 통지 요청 주소
		payInfo.setPayNoticeUrl(BillingInfo.notification_url);

		// This log prints the whole-unit amount, not the hundredths value set above.
		Debug.Log(string.Format("payinfo. amount {0}, cpinfo {1}", (int)refticket.buy_cash, refticket.product_id[MARKET_ID.GOOGLE_EU]));

		// 결제 사용자 정보
		UserInfo userInfo = new UserInfo();
		
		// 결제 캐릭터 정보
		RoleInfo roleInfo = new RoleInfo();
		//게임 캐릭터 ID
		roleInfo.setRoleId("roleid");
		//게임 캐릭터 이름
		roleInfo.setRoleName("rolename");
		//게임 캐릭터 서버이름
		roleInfo.setZoneId("zoneid");
		
		userInfo.setGameRoleInfo(roleInfo.getJavaRoleInfo());
		
		// 추가 정보
		payInfo.setChannelUserInfo(userInfo.getJavaUserInfo());
		
		return payInfo.getJavaPayInfo();
	}

	/// <summary>
	/// 결제 요청
	/// </summary>
	/// <param name="refticket">거래 정보.</param>
	public void buy_item_req(RefTicket refticket)
	{
		// Purchases are only started on Android; elsewhere the call does nothing.
		if (UnityEngine.Application.platform != RuntimePlatform.Android)
		{
			return;
		}

		CMirotraOneSdkHelper.Instance.payment(refticket);
	}

	/// <summary>
	/// 구매한 상품 소비 처리
	/// </summary>
	public void commit()
	{
		if (UnityEngine.Application.platform != RuntimePlatform.Android)
		{
			return ;
		}

		CAndroidManager.Call("consume_iab_product");
	}

	/// <summary>
	/// remove remaining purchased products
	/// </summary>
	public void clear_remain_owned_purchase()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return ;
		}

		CAndroidManager.Call("consume_remain_owned_purchase");
	}

	/// <summary>
	/// Gets a value indicating whether this instance is purchases empty.
	/// </summary>
	/// <returns><c>true</c> if this instance is purchases empty; otherwise, <c>false</c>.</returns>
	public bool is_purchases_empty()
	{
		// Off Android this reports false, so callers treat purchases as not empty.
		if (Application.platform != RuntimePlatform.Android)
		{
			return false;
		}

		return CAndroidManager.Call<bool>("is_purchases_empty");
	}

	public void checking_remain_owned_purchases()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return ;
		}

		CAndroidManager.Call("checking_remain_owned_purchases");
	}

	/// <summary>
	/// receive callback message from mirotra one sdk. 
	/// you can control UI after confirm the processing state of native billing library on the android platform checking this callback value
	/// </summary>
	/// <param name="param">Parameter.</param>
	public void on_onesdk_purchase_successful(string param)
	{
		Debug.Log("------------1sdk PayResult="+param);
		SFJSONObject obj = new SFJSONObject(param);
		// Result codes: "0" success, "1" failure, "2" order number; any other code leaves
		// PayResult empty.
		string strResult = (string)obj.get("result");
		string strData = (string)obj.get("data");
		string PayResult = string.Empty;
		if("0" == strResult)
			PayResult = "pay result = pay success " + strData;
		else if("1" == strResult)
			PayResult = "pay result = pay failure" + strData;
		else if("2" == strResult)
			PayResult = "pay result = pay order No" + strData;
		
		Debug.Log(PayResult);

		// Whatever the result code, the server is asked for the unconsumed item list afterwards.
		CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_not_consume_itemlist_req(PURCHASE_LIST_REQ_TYPE.REQUIRE_AFTER_PURCHASE);
	}

	public void on_union_purchase_successful(string param)
	{
		Hashtable dic = MiniJSON.jsonDecode(param) as Hashtable;

		// Assumes param decodes to an object with unionSDKOrderId; otherwise this line throws.
		string chargeStr = dic["unionSDKOrderId"].ToString();
		Debug.Log("on union purchase successful " + chargeStr);

		//결제 이후 남은 구매물이 있는지 검사
		CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_not_consume_itemlist_req(PURCHASE_LIST_REQ_TYPE.REQUIRE_AFTER_PURCHASE);
	}

	public void on_union_purchase_failed(string param)
	{
		Debug.Log("on union purchase failed " + param);
		// On failure only the loading icon is hidden; no server request is sent.
		CUIManager.get_uimanager().set_visible_loading_icon(false);
	}
	
	public void on_google_purchase_successful(string result)
	{
	}

	public void on_finished_checking_remain_owned_purchase(string param)
	{
	}
}
