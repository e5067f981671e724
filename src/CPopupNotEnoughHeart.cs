/*
 * Popup shown when hearts run short. Its OK button, found under "default_masage_star", hides
 * POPUP_NOT_ENOUGH_GAME_POINT and re-enables the colliders under SHOP_MAIN.
 */
using UnityEngine;

public class CPopupNotEnoughHeart : MonoBehaviour
{
        void Awake()
        {
                UnityEngine.GameObject ok_obj = CGameUtility.find_in(gameObject, "default_masage_star");

                UIButtonMessage message = null;
                message = CGameUtility.find_in(ok_obj, "Button_ok").AddComponent<UIButtonMessage>();
                message.target = gameObject;
                message.functionName = "on_close";
        }

        private void on_close()
        {
                CUIManager.get_uimanager().set_visible(UISTATE.POPUP_NOT_ENOUGH_GAME_POINT, false);
                // The shop's colliders are turned back on so it accepts input again once this
                // popup is gone.
                CUIManager.enable_children_collider(CUIManager.get_uimanager().get_object(UISTATE.SHOP_MAIN), true);
        }
}
