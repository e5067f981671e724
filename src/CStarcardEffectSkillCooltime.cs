/*
 * Shows how many turns the star card's cooldown discount lasts. show makes the text and number
 * visible and then writes the turn count.
 */
using UnityEngine;

public class CStarcardEffectSkillCooltime : MonoBehaviour
{
    private GameObject cooltime_text;
    private UILabel cooltime_text_num;

    private void Awake()
    {
        cooltime_text = CGameUtility.find_in(gameObject, "slot_skill01_text");
        cooltime_text_num = CGameUtility.find_in(gameObject, "slot_skill01_time01").GetComponent<UILabel>();
    }

    public void show(short discount_turn)
    {
        set_visible(true);
        cooltime_text_num.text = discount_turn.ToString();
    }

    public void set_visible(bool flag)
    {
        NGUITools.SetActive(cooltime_text, flag);
        NGUITools.SetActive(cooltime_text_num.gameObject, flag);
    }
}
