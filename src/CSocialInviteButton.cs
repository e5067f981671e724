/*
 * A share button: touching its Button_heart child shares the SHARE_GPLUS_TEXT text to Google+. On
 * Android this goes through the native bridge, and elsewhere through GooglePlusShare. No handler
 * is wired when that child is not found.
 */
using UnityEngine;

using MarbleGameServer.ReferenceData;

public class CSocialInviteButton : MonoBehaviour {

	private void Awake() {
		var invite_obj = CGameUtility.find_in(gameObject, "Button_heart");
		if(invite_obj != null) {
			var msg = invite_obj.AddComponent<UIButtonMessage>();
			msg.target = gameObject;
			msg.functionName = "on_invite";
		}

	}

	public void on_invite() {
		string text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["SHARE_GPLUS_TEXT"].text_format;
		if(Application.platform == RuntimePlatform.Android)
			CAndroidManager.Call("share_on_gplus", text);
		else
			GooglePlusShare.share(text);
	}
}
