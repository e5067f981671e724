/*
 * Looks up the map background sprite under the bg_map child when the object wakes.
 */
using UnityEngine;

public class CBattleBgUI : MonoBehaviour
{
    private UISprite bg_map;

    private void Awake()
    {
        GameObject gobg = CGameUtility.find_in(this.gameObject, "bg_map");

        this.bg_map = CGameUtility.find_in(gobg, "img_bg_map").GetComponent<UISprite>();
    }
}
