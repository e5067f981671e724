using UnityEngine;
using MarbleGameServer.ReferenceData;

// The badge of the dice skill used for a roll, with the number it rolled.
public class CDiceSkillUI : MonoBehaviour
{
    UISprite icon_ui;
    UILabel number_ui;

    void Awake()
    {
        icon_ui = CGameUtility.find_in(gameObject, "img_skill").GetComponent<UISprite>();
        number_ui = CGameUtility.find_in(gameObject, "num_skill").GetComponent<UILabel>();
    }

    public void refresh(RefDiceSkill refskill, short number)
    {
        icon_ui.spriteName = refskill.resource;
        icon_ui.MakePixelPerfect();
        number_ui.text = number.ToString();
    }
}
