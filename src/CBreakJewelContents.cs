/*
 * Shows one jewel's name, image and grade. Awake adds the image and grade components to the
 * "jewel_01" child, so refresh can only run after Awake.
 */
using UnityEngine;
using MarbleGameServer.Dice;

public class CBreakJewelContents : MonoBehaviour
{
    CJewelImgUI img_ui;
    CJewelGradeUI grade_ui;
    UILabel jewel_name_ui;
    void Awake()
    {
        GameObject contents = CGameUtility.find_in(this.gameObject, "jewel_01");
        img_ui = contents.AddComponent<CJewelImgUI>();
        grade_ui = contents.AddComponent<CJewelGradeUI>();
        jewel_name_ui = CGameUtility.find_in(this.gameObject, "Label_name").GetComponent<UILabel>();
    }

    public void refresh(CJewel jewel)
    {
        jewel_name_ui.text = jewel.refjewel.name;

        img_ui.refresh(jewel.refjewel);
        grade_ui.refresh(jewel.refjewel);
    }

}
