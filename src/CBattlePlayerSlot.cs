/*
 * Drives one player's panel in the battle screen. CPlayerSlotUI shows the profile, and the
 * emoticon box added to the parent object shows emoticons. This class adds the turn highlight, up
 * to two action card icons and the active-skill icon with its cooldown. refresh binds a player and
 * loads the skill icons. refresh_skillcooltime and the action card methods keep the state that
 * set_visible replays when the panel is shown again. Once insolvency is called, the skill icon,
 * cooldown label and team-color background stay hidden, and set_visible_when_money_change ignores
 * requests to show.
 */
using MarbleGame;
using MarbleGameServer;
using MarbleGameServer.BattlePlay.CreditCard;
using MarbleGameServer.Character;
using MarbleGameServer.ReferenceData;
using System.Collections.Generic;
using UnityEngine;

public class CBattlePlayerSlot : MonoBehaviour
{
    private CPlayerSlotUI slot;

    private GameObject turn_effect;
    private List<CBattleActioncardSlot> actioncard_icons;
    private UILabel skill_cooltime;
    private UISprite skill_on;
    private UISprite skill_off;
    private UISprite skill_bg;

    private CIngameEmoticonBoxUI emoticon_box;
    private List<short> has_action_cards;
    private GameObject parent_obj;
    private bool is_insolvency;
    private GameObject cooltime_ui;

    private MarbleGameServer.ReferenceData.RefSkill activeskill;
    private RefCharacter refchar;
    private CCreditCard credit_card;

    /// <summary>
    /// Last cooldown accepted by refresh_skillcooltime, so set_visible can restore the label after
    /// the panel is hidden.
    /// </summary>
    private byte current_cooltime;

    private void Awake()
    {
        slot = gameObject.AddComponent<CPlayerSlotUI>();

        turn_effect = CGameUtility.find_in(this.gameObject, "char_select");
        cooltime_ui = CGameUtility.find_in(this.gameObject, "popup_cool");
        actioncard_icons = new List<CBattleActioncardSlot>();
        // Two action card slots are found by name, slot_get_chance_card01 and 02. Each gets a
        // CBattleActioncardSlot and starts hidden, so the icon list always has two entries.
        for (int i = 0; i < 2; ++i)
        {
            GameObject objslot = CGameUtility.find_in(this.gameObject, string.Format("slot_get_chance_card{0:D2}",(i + 1)));
            CBattleActioncardSlot actioncardslot = objslot.AddComponent<CBattleActioncardSlot>();
            objslot.SetActive(false);
            actioncard_icons.Add(actioncardslot);
        }

        skill_cooltime = CGameUtility.find_in(this.gameObject, "slot_skill01_time").GetComponent<UILabel>();
        skill_on = CGameUtility.find_in(this.gameObject, "slot_skill01_on").GetComponent<UISprite>();
        skill_off = CGameUtility.find_in(this.gameObject, "slot_skill01_off").GetComponent<UISprite>();
        skill_bg = CGameUtility.find_in(this.gameObject, "img_team_color_char_skill").GetComponent<UISprite>();

        // The emoticon box goes on the parent object, not on this slot.
        emoticon_box = transform.parent.gameObject.AddComponent<CIngameEmoticonBoxUI>();
        has_action_cards = new List<short>();

        parent_obj = transform.parent.gameObject;
    }

    public void show_emoticon(RefEmoticon emoticon)
    {
        emoticon_box.show_emoticon(emoticon);
    }

    public void set_initial_ui()
    {
        turn_off();

        hide_allgamecards();

        emoticon_box.set_initial_ui();

        actioncard_icons.ForEach((CBattleActioncardSlot obj) => { NGUITools.SetActive(obj.gameObject, false); });

        refresh_skillcooltime(0);
    }

    public void set_parent(GameObject parent)
    {
        if (slot == null)
            return;

        slot.set_parent(parent);
    }

    public void refresh(CPlayer player)
    {
        string nick_name = player.Nickname;
        RefCharacter refchar = player.RefChar;
        byte slotindex = player.ui_slot_index;

        string profile_image_url = player.ProfileImageUrl;

        CCreditCard card = player.creditcard;
        MarbleGameServer.Character.CCharacter playerCharacter = player.character;

        // Rebinding a player clears insolvency, so the skill icons can show again.
        is_insolvency = false;

        this.refchar = refchar;
        credit_card = card;

        slot.refresh(nick_name, refchar, true, CHARACTER_RESOURCE_TYPE.SMALL, slotindex, profile_image_url, playerCharacter, player);

        // activeskill stays null when no skill matches the character id and grade. In that case
        // the sprites are not changed, and set_visible_skill_icon hides them.
        activeskill = RefSkill.find_skill(this.refchar.id, playerCharacter.grade);

        if (null != activeskill)
        {
            skill_on.spriteName = this.refchar.skill.icon_resource;
            skill_on.MakePixelPerfect();
            // The off sprite is the on sprite's name with a "g" suffix.
            skill_off.spriteName = string.Format("{0}g",this.refchar.skill.icon_resource);
        }

        skill_bg.spriteName = RefTeamColorUI.find_teamcolor_ui(UI_TYPE.SKILL_BG_SMALL, player.PlayerIndex, player.AllianceIndex).resource;
        skill_bg.MakePixelPerfect();
        refresh_skillcooltime(0);
    }

    public void turn_on()
    {
        turn_effect.SetActive(true);
    }

    public void turn_off()
    {
        turn_effect.SetActive(false);
    }

    private void hide_allgamecards()
    {

    }

    public void refresh_cardslot(CPlayerCardManager cardmgr)
    {

    }

    /// <summary>
    /// Only hides, when there is no active skill or the player is insolvent. It never shows the
    /// icon, so it has to run after code that turns the sprites on.
    /// </summary>
    private void set_visible_skill_icon()
    {
        if (null == activeskill)
        {
            hide_skill_icon();
            return;
        }

        if (true == is_insolvency)
        {
            hide_skill_icon();
            return;
        }
    }

    private void hide_skill_icon()
    {
        NGUITools.SetActive(skill_on.gameObject, false);
        NGUITools.SetActive(skill_off.gameObject, false);
        NGUITools.SetActive(skill_cooltime.gameObject, false);
    }

    public void refresh_skillcooltime(byte cooltime)
    {
        // While insolvent, only the label is hidden and current_cooltime is left unchanged.
        if (is_insolvency == true)
        {
            NGUITools.SetActive(skill_cooltime.gameObject, false);
            return;
        }

        current_cooltime = cooltime;

        skill_cooltime.text = cooltime.ToString();

        // Cooldown 0 shows the on sprite and hides the number. Cooldown 3 shows the off sprite and
        // the label "3".
        if (cooltime <= 0)
        {
            skill_cooltime.gameObject.SetActive(false);
            NGUITools.SetActive(skill_on.gameObject, true);
            NGUITools.SetActive(skill_off.gameObject, false);
        }
        else
        {
            skill_cooltime.gameObject.SetActive(true);
            NGUITools.SetActive(skill_on.gameObject, false);
            NGUITools.SetActive(skill_off.gameObject, true);
        }

        // Runs last so a missing skill or insolvency can override the sprites set above.
        set_visible_skill_icon();
    }

    public void show_actioncard_choice_result(List<short> cards)
    {
        // Replaces the held cards. An empty list hides both icons. A non-empty list fills icons
        // from the first one and leaves any icon past cards.Count as it was. The list can hold at
        // most two ids, one per icon.
        has_action_cards.Clear();
        if(cards.Count <= 0)
        {
            actioncard_icons.ForEach((CBattleActioncardSlot obj) => { NGUITools.SetActive(obj.gameObject, false); });
            return;
        }


        for(int i = 0; i < cards.Count; ++i)
        {
            RefActionCard card = CSingletonMonobehaviour<CGameReferences>.Instance.ref_actioncards[cards[i]];
            NGUITools.SetActive(actioncard_icons[i].gameObject, true);
            actioncard_icons[i].refresh(card);
            has_action_cards.Add(card.id);
        }
    }

    public void remove_actioncard(short card_id)
    {
        // Only the first icon whose card_id matches is hidden, and one matching id is removed from
        // the held list.
        foreach(var obj in actioncard_icons)
            if(obj.is_same_card(card_id))
            {
                NGUITools.SetActive(obj.gameObject, false);
                has_action_cards.Remove(card_id);
                break;
            }
    }

    private void refresh_actioncard_slot_ui()
    {
        // Hides every icon, then shows the ones whose stored card_id is still held. This relies on
        // the icons keeping the ids that show_actioncard_choice_result gave them.
        actioncard_icons.ForEach((obj) =>
        {
            NGUITools.SetActive(obj.gameObject, false);
        });

        has_action_cards.ForEach((card_id) =>
        {
            CBattleActioncardSlot find_card = actioncard_icons.Find((obj) =>
            {
                return obj.is_same_card(card_id);
            });

            NGUITools.SetActive(find_card.gameObject, true);
        });
    }

    public void set_visible(bool flag)
    {
        NGUITools.SetActive(gameObject, flag);

        // Showing the panel replays the saved cooldown, action cards and profile, because these
        // may have changed while it was hidden.
        if(flag == true)
        {
            refresh_skillcooltime(current_cooltime);
            refresh_actioncard_slot_ui();
            slot.refresh_self();
        }

        // The cooldown popup is closed on every visibility change, whether the panel is shown or
        // hidden.
        NGUITools.SetActive(cooltime_ui, false);

        if (is_insolvency == true)
            hide_on_insolvency();

        set_visible_skill_icon();
    }

    /// <summary>
    /// Sets the flag before hiding anything, so later refresh_skillcooltime, set_visible and
    /// money-change calls keep these parts hidden.
    /// </summary>
    public void insolvency()
    {
        is_insolvency = true;
        hide_skill_icon();
        hide_on_insolvency();
    }

    private void hide_on_insolvency()
    {
        slot.hide_on_insolvency();
        NGUITools.SetActive(skill_on.gameObject, false);
        NGUITools.SetActive(skill_off.gameObject, false);
        NGUITools.SetActive(skill_bg.gameObject, false);
    }

    public void set_visible_when_money_change(bool flag)
    {
        // While insolvent, requests to show are dropped, but requests to hide still go through.
        if (flag == true && is_insolvency == true)
            return;
        slot.set_visible_when_money_change(flag);
    }
}
