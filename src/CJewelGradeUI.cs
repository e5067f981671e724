using UnityEngine;
using MarbleGameServer.ReferenceData;

// The background of a jewel icon, whose frame tells the jewel's grade.
public class CJewelGradeUI : MonoBehaviour
{
    UISprite bg;

    void Awake()
    {
        bg = CGameUtility.find_in(gameObject, "jewel_bg").GetComponent<UISprite>();
    }

    public void refresh(RefJewel refjewel)
    {
        bg.spriteName = refjewel.bg_resource;
        bg.MakePixelPerfect();
    }
}
