/*
 * Fills one row of the national ranking: the rank number, a crown for first place, the country's
 * flag sprite and its localized name found through the flag reference, and the gain formatted by
 * convert_to_comma.
 */
using UnityEngine;

// A country's row in the national ranking list.
public class CNationalRankSlotUI : CScrollItemSlot
{
    UILabel rank_ui;
    GameObject crown_img;
    UISprite flag_ui;
    UILabel name_ui;
    UILabel gain_ui;

    void Awake()
    {
        rank_ui = CGameUtility.find_in(gameObject, "num_grade").GetComponent<UILabel>();
        crown_img = CGameUtility.find_in(gameObject, "img_crown");
        flag_ui = CGameUtility.find_in(gameObject, "user_flag").GetComponent<UISprite>();
        name_ui = CGameUtility.find_in(gameObject, "Label_nation").GetComponent<UILabel>();
        gain_ui = CGameUtility.find_in(gameObject, "num_gamemoney").GetComponent<UILabel>();
    }

    public void refresh(CNationalGain gain)
    {
        rank_ui.text = gain.rank.ToString();
        // The crown is hidden for any rank but 1.
        NGUITools.SetActive(crown_img, gain.rank == 1);

        RefNationalFlag refflag = RefNationalFlag.find(gain.national_flag_idx);
        flag_ui.spriteName = refflag.resource;
        // Resizes the sprite to the flag's own size.
        flag_ui.MakePixelPerfect();
        name_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[refflag.text_code].text_format;

        gain_ui.text = CGameUtility.convert_to_comma(gain.gain);
    }

    /// <summary>
    /// Both overrides are empty, so touching a row does nothing.
    /// </summary>
    public override void on_purchase() { }
    public override void initialize() { }
}
