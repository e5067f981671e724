/*
 * Sets up a multiplay mode button. On Awake it finds the img02 sprite and adds a CPlayModeButtonUI
 * and a CGameModeInfoUI to the same object, and show passes the call on to that CPlayModeButtonUI.
 */
using UnityEngine;


public class CMultiplayModeButtonUI : MonoBehaviour {

    private CPlayModeButtonUI common_button;
    private UILabel text_ui;
    private UISprite title_text_img;
    private CGameModeInfoUI info_ui;

    public CMultiplayModeButtonUI()
    {
    }

    // MonoBehaviour's Function ...
    private void Awake()
    {
        title_text_img = CGameUtility.find_in(gameObject, "img02").GetComponent<UISprite>();

        common_button = gameObject.AddComponent<CPlayModeButtonUI>();
        info_ui = gameObject.AddComponent<CGameModeInfoUI>();
    }
	
    // Function ...
    public void show()
    {
        common_button.show();
    }
}
