/*
 * refresh looks up the first battle grade whose code matches and hides the event ribbon found on
 * wake.
 */
using UnityEngine;

public class CGameModeInfoUI : MonoBehaviour {
    UISprite event_ribbon;

	void Awake ()
    {
        event_ribbon = CGameUtility.find_in(gameObject, "img_ribbon").GetComponent<UISprite>();
	}

    public void refresh(MarbleGameServer.ReferenceData.GRADE_CODE code)
    {
        var refgrade = CSingletonMonobehaviour<CGameReferences>.Instance.ref_battlegrade.Find(obj => obj.code == code);
        hide_unused_objects();
    }

    void hide_unused_objects()
    {
        NGUITools.SetActive(event_ribbon.gameObject, false);
    }
}
