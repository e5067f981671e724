/*
 * Holds the entrance page's top bar: two title sprites found on wake plus added heart and
 * game-money widgets, of which refresh_heart updates only the heart display.
 */
using UnityEngine;

public class CGameModeEntranceTopUI : MonoBehaviour {


    static readonly string TITLE_2P_KO = "ms_txt_2p_kr";
    static readonly string TITLE_2P_EN = "ms_txt_2p_en";
    static readonly string TITLE_4P_KO = "ms_txt_4p_kr";
    static readonly string TITLE_4P_EN = "ms_txt_4p_en";

    /// <summary>
    /// Found under the child names img_player and img_player_01.
    /// </summary>
    UISprite title_ko;
    UISprite title_en;

    CUserHeartUI heart_ui;
    CUserGameMoneyUI gamemoney_ui;

    void Awake ()
    {
        title_ko = CGameUtility.find_in(gameObject, "img_player").GetComponent<UISprite>();
        title_en = CGameUtility.find_in(gameObject, "img_player_01").GetComponent<UISprite>();
        heart_ui = gameObject.AddComponent<CUserHeartUI>();
        gamemoney_ui = gameObject.AddComponent<CUserGameMoneyUI>();
	}

    public void refresh_heart()    
    {
        heart_ui.refresh();     
    }
}
