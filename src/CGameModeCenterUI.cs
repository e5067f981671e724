/*
 * Shows the owner's active dice image, a short character and dice info panel, and the active
 * character in a 3D view set up in scale mode on wake; refresh rereads the owner's active items on
 * every call.
 */
using UnityEngine;

public class CGameModeCenterUI : MonoBehaviour {
    CDiceImgUI dice_img;
    CMainCharDiceSimpleInfoUI main_chardice_info_ui;
    CCharImg3D charview;
  
	void Awake ()
    {
        dice_img = gameObject.AddComponent<CDiceImgUI>();
        main_chardice_info_ui = gameObject.AddComponent<CMainCharDiceSimpleInfoUI>();
        charview = gameObject.AddComponent<CCharImg3D>();
        charview.initialize(MarbleGameServer.ReferenceData.RefCharacterTall.UI_PAGE_TYPE.scalemode);

    }
	
    public void refresh()
    {
        dice_img.refresh(CSingleton<CUserManager>.Instance.Owner.get_active_dice().refitem);
        main_chardice_info_ui.refresh();
        charview.refresh(0, CSingleton<CUserManager>.Instance.Owner.get_active_character().refitem);
    }
}
