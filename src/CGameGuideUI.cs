/*
 * Closes the game guide popup when its gray background, bg_gray, is touched.
 */
using UnityEngine;

public class CGameGuideUI : MonoBehaviour {

	void Awake ()
    {
        UIButtonMessage msg = CGameUtility.find_in(gameObject, "bg_gray").AddComponent<UIButtonMessage>();

        msg.target = gameObject;
        msg.functionName = "close";
	}
	
    void close()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_GAME_GUIDE, false);
    }
}
