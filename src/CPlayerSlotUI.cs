/*
 * Fills a battle player slot. refresh shows the name, the character face, a background in team
 * colour, the level, the profile picture and the money, and keeps the player so refresh_self can
 * read its money again later. Each call shows or hides the money part, and hide_on_insolvency
 * replaces the money with the bankrupt mark.
 */
using UnityEngine;
using MarbleGameServer.Character;
using MarbleGameServer.ReferenceData;

// 배틀 화면 플레이어 슬롯의 공통 표시: 이름, 캐릭터 얼굴, 레벨, 프로필 사진, 현금
public class CPlayerSlotUI : MonoBehaviour
{
    private UILabel nickname_ui;
    private UISprite char_img;
    private UISprite char_bg;
    private CCharacterLevelNumberUI level_ui;
    private CProfileImageSlot profile_ui;
    private GameObject money_obj;
    private UILabel money_ui;
    private GameObject insolvency_mark;

    /// <summary>
    /// Set by refresh and read by refresh_self and set_visible_when_money_change, so refresh must
    /// come first.
    /// </summary>
    private CPlayer player;

    void Awake()
    {
        nickname_ui = CGameUtility.find_in(gameObject, "slot_user_nickname").GetComponent<UILabel>();
        char_img = CGameUtility.find_in(gameObject, "img_char").GetComponent<UISprite>();
        char_bg = CGameUtility.find_in(gameObject, "img_char_bg").GetComponent<UISprite>();
        level_ui = gameObject.AddComponent<CCharacterLevelNumberUI>();
        profile_ui = CGameUtility.find_in(gameObject, "user_photo").AddComponent<CProfileImageSlot>();
        money_obj = CGameUtility.find_in(gameObject, "money");
        money_ui = CGameUtility.find_in(money_obj, "num_money").GetComponent<UILabel>();
        insolvency_mark = CGameUtility.find_in(gameObject, "img_bankrupt");
    }

    public void refresh(string nickname, RefCharacter refchar, bool visible_money, CHARACTER_RESOURCE_TYPE resource_type,
        byte slot_index, string profile_image_url, CCharacter character, CPlayer player)
    {
        this.player = player;

        nickname_ui.text = nickname;
        switch (resource_type)
        {
            // Only the SMALL type sets the sprite here; any other type keeps the sprite the slot
            // already had.
            case CHARACTER_RESOURCE_TYPE.SMALL:
                char_img.spriteName = string.Format("ms_{0}_in", refchar.resource);
                break;
        }
        char_img.MakePixelPerfect();
        // The background depends on the slot's place and the player's alliance.
        char_bg.spriteName = RefTeamColorUI.find_teamcolor_ui(UI_TYPE.CHAR_FACE_BG, slot_index, player.AllianceIndex).resource;

        // The level number is looked up from the character's grade and exp level.
        level_ui.refresh(RefCharacterLevel.find_level(character.grade, character.exp_level).level);

        profile_ui.load_picture(profile_image_url);
        profile_ui.apply_framecolor(player.PlayerIndex, player.AllianceIndex);

        // Each refresh hides the bankrupt mark.
        NGUITools.SetActive(insolvency_mark, false);
        NGUITools.SetActive(money_obj, visible_money);
        refresh_self();
    }

    // 슬롯을 화면의 다른 자리(parent) 아래로 옮긴다.
    public void set_parent(GameObject parent)
    {
        transform.parent = parent.transform;
        // A zero local position puts the slot at the new parent's origin.
        transform.localPosition = Vector3.zero;
    }

    public void refresh_self()
    {
        money_ui.text = CGameUtility.convert_to_comma(player.get_moneymanager().Money);
    }

    public void hide_on_insolvency()
    {
        NGUITools.SetActive(money_obj, false);
        NGUITools.SetActive(insolvency_mark, true);
    }

    public void set_visible_when_money_change(bool flag)
    {
        NGUITools.SetActive(money_obj, flag);
        if (flag)
        {
            // Reads the money again when the part is shown, so the label isn't stale.
            refresh_self();
        }
    }
}
