/*
 * Shows one player's card on the battle loading screen. The card holds the nickname, a 3D
 * character image, an optional star card frame, level and grade badges, and a team-colored frame.
 * Awake looks up child objects and attaches helper components, so set_playerinfo, set_blank and
 * set_visible work only after it has run. set_blank toggles the matching and searching tooltips,
 * choosing their sprites by people type.
 */
using System.Collections.Generic;

using UnityEngine;

using MarbleGameServer.ReferenceData;
using MarbleGameServer.Character;
using MarbleGameServer.Dice;
using MarbleGameServer.BattlePlay.CreditCard;



public class CPlayerLoadingSlot : MonoBehaviour
{
    private UILabel nickname_ui;

    // 캐릭터
    private CCharImg3D char_img;

    // 스타카드
    private CStarcardFrame cardframe;

    // 하단 액자
    private UISprite bg_img;
    private UISprite img_team_mark; // 블루팀일 때, 레드팀일 때 다른 이미지.

    private CCreditCard user_starcard;

    private CCharacterLevelNumberUI level_ui;
    private CCharacterGradeUI grade_ui;
    public CCharacter character { get; private set; }
    public CUserDice dice { get; private set; }


    private List<UISprite> matching_tooltips;

    private void Awake()
    {
        // Fixed at 1, so every lookup below uses the char1_ child names.
        int current_tab = 1;
        this.nickname_ui = CGameUtility.find_in(this.gameObject, string.Format("char{0}_user_nickname", current_tab)).GetComponent<UILabel>();
        
        GameObject go;

        go = CGameUtility.find_in(this.gameObject, string.Format("char{0}_img", current_tab));
        this.char_img = this.gameObject.AddComponent<CCharImg3D>();
        char_img.initialize(RefCharacterTall.UI_PAGE_TYPE.scalematching);

        go = CGameUtility.find_in(this.gameObject, string.Format("char{0}_starcard_img", current_tab));
        // The star card frame is optional; without that child, cardframe stays null and every star
        // card step is skipped.
        if (go != null)
        {
            this.cardframe = go.AddComponent<CStarcardFrame>();
        }

        this.bg_img = CGameUtility.find_in(this.gameObject, string.Format("char{0}_bg", current_tab)).GetComponent<UISprite>();

        this.img_team_mark = CGameUtility.find_in(this.gameObject, "img_color").GetComponent<UISprite>();
        
        this.level_ui = this.gameObject.AddComponent<CCharacterLevelNumberUI>();

        this.grade_ui = this.gameObject.AddComponent<CCharacterGradeUI>();

        // Index 0 holds the matching tooltip and index 1 the searching tooltip, and set_blank
        // depends on this order.
        this.matching_tooltips = new List<UISprite>();
        this.matching_tooltips.Add(CGameUtility.find_in(this.gameObject, "img_match").GetComponent<UISprite>());
        this.matching_tooltips.Add(CGameUtility.find_in(this.gameObject, "img_search").GetComponent<UISprite>());
    }

    private void set_starcard_frame_visibility()
    {
        if (this.cardframe == null)
        {
            return;
        }

        // A null user_starcard hides the frame and any card shows it.
        if (user_starcard == null)
        {
            NGUITools.SetActive(this.cardframe.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(this.cardframe.gameObject, true);
        }
    }

    public void set_playerinfo(RefItem refchar, string nickname, 
        CCreditCard card, string profile_image_url, 
        byte player_index, byte alliance_index, 
        long account_gamemoney, short national_flag_idx, 
        CCharacter character, CUserDice dice, bool is_loading)
    {
        this.nickname_ui.text = nickname;

        this.char_img.refresh(player_index, refchar);

        // The card is stored before set_starcard_frame_visibility runs, because that method reads
        // user_starcard.
        this.user_starcard = card;
        this.set_starcard_frame_visibility();
        if (user_starcard != null && this.cardframe != null)
        {
            this.cardframe.refresh(user_starcard);
        }

        this.character = character;
        this.dice = dice;

        // Level and grade badges are shown only while loading, and then character must be non-null
        // for the level lookup below.
        this.level_ui.set_visible(is_loading);
        this.grade_ui.set_visible(is_loading);
        if (is_loading)
        {
            // The displayed level comes from looking up the character's grade and exp_level
            // together.
            short level = RefCharacterLevel.find_level(this.character.grade, this.character.exp_level).level;
            this.level_ui.refresh(level);

            this.grade_ui.refresh_with_big_size(this.character.grade);

        }

        // The local player's slot is recognized by nickname equality with the owner, which changes
        // how the frame is colored.
        bool is_my_nickname = CSingleton<CUserManager>.Instance.Owner.nickname == nickname;
        CUIManager.apply_waitingroom_framecolor(this.bg_img, this.img_team_mark, player_index, is_my_nickname);
    }

    public void set_blank(bool flag, BATTLE_PEOPLE_TYPE people_type)
    {
        this.matching_tooltips.ForEach((UISprite obj) =>
        {
            NGUITools.SetActive(obj.gameObject, flag);
        });

        if (flag)
        {
            // Both sprite names are looked up by people_type, and MakePixelPerfect resizes each
            // sprite to its new image.
            this.matching_tooltips[0].spriteName = CSingleton<HardcodingDatas>.Instance.matching_img_name[people_type];
            this.matching_tooltips[0].MakePixelPerfect();
            this.matching_tooltips[1].spriteName = CSingleton<HardcodingDatas>.Instance.searching_img_name[people_type];
            this.matching_tooltips[1].MakePixelPerfect();
        }

    }


    public void set_visible(bool visible)
    {
        // Only the nickname, character image, frame, badges and team mark are toggled; the star
        // card frame and tooltips keep their state.
        NGUITools.SetActive(this.nickname_ui.gameObject, visible);
        this.char_img.set_visible(visible);
        NGUITools.SetActive(this.bg_img.gameObject, visible);

        this.level_ui.set_visible(visible);
        this.grade_ui.set_visible(visible);

        NGUITools.SetActive(this.img_team_mark.gameObject, visible);

    }
}
