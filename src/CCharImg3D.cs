/*
 * Shows a 3D character view in a UI texture. initialize picks the UI page type used for scaling,
 * and refresh asks CCharacterViewManager to place the item's character on the given stage at the
 * scale looked up for that page and item id. set_visible toggles the texture.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CCharImg3D : MonoBehaviour 
{
    private UITexture uitexture;

    RefCharacterTall.UI_PAGE_TYPE ui_type;
    private void Awake()
    {
        GameObject uv = CGameUtility.find_in(gameObject, "3d_char");
        uitexture = CGameUtility.find_in(uv, "3d_char_ui").GetComponent<UITexture>();
    }
    public void initialize(RefCharacterTall.UI_PAGE_TYPE type)
    {
        ui_type = type;
    }
    public void refresh(int stage_index, MarbleGameServer.ReferenceData.RefItem refitem)
    {
        float scale = RefCharacterTall.get_scale(ui_type, refitem.id);

        CSingletonMonobehaviour<CCharacterViewManager>.Instance.change(stage_index, refitem.id, scale, uitexture);
    }
    public void set_visible(bool flag)
    {
        NGUITools.SetActive(uitexture.gameObject, flag);
    }
}
