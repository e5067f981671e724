using UnityEngine;

// A national flag in a list of flags: its picture and its country's name.
public class CFlagSlot : CScrollItemSlot
{
    UISprite flag_ui;
    UILabel name_ui;

    void Awake()
    {
        flag_ui = CGameUtility.find_in(gameObject, "user_flag").GetComponent<UISprite>();
        name_ui = CGameUtility.find_in(gameObject, "Label_nation").GetComponent<UILabel>();
    }

    public void refresh(RefNationalFlag refflag)
    {
        flag_ui.spriteName = refflag.resource;
        flag_ui.MakePixelPerfect();
        name_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[refflag.text_code].text_format;
    }

    public override void on_purchase() { }
    public override void initialize() { }
}
