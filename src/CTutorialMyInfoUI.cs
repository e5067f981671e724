/*
 * Highlights one of four outline boxes on the tutorial my-info popup: Awake maps each
 * RECTANGLE_TYPE to its child box, and the static show makes the popup visible and has its
 * component switch to the requested box.
 */
using System.Collections.Generic;
using UnityEngine;


public class CTutorialMyInfoUI : MonoBehaviour
{
    public enum RECTANGLE_TYPE
    {
        ASSET, CASH, RANK, PHOTO
    }

    Dictionary<RECTANGLE_TYPE, GameObject> rectangles;


    void Awake()
    {
        rectangles = new Dictionary<RECTANGLE_TYPE, GameObject>();
        rectangles.Add(RECTANGLE_TYPE.ASSET, CGameUtility.find_in(gameObject, "box_line_asset"));
        rectangles.Add(RECTANGLE_TYPE.CASH, CGameUtility.find_in(gameObject, "box_line_cash"));
        rectangles.Add(RECTANGLE_TYPE.RANK, CGameUtility.find_in(gameObject, "box_line_order"));
        rectangles.Add(RECTANGLE_TYPE.PHOTO, CGameUtility.find_in(gameObject, "box_line_photo"));
    }


    public static void show(RECTANGLE_TYPE type)
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_TUTORIAL_MYINFO, true);
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_TUTORIAL_MYINFO).GetComponent<CTutorialMyInfoUI>().refresh(type);
    }


    public void refresh(RECTANGLE_TYPE type)
    {
        // Every box is hidden before the requested one is turned on, so exactly one stays visible.
        foreach (var kv in rectangles)
        {
            NGUITools.SetActive(kv.Value, false);
        }
        NGUITools.SetActive(rectangles[type], true);
    }
}
