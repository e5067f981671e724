/*
 * Builds, in its constructor, lookup tables from game enums to sprite names, colours and timings
 * used by the UI and battle effects. The properties can be set only inside the class, so every
 * table is filled once per instance, and callers only read them. Lookups go through the Dictionary
 * indexer, so a key with no entry throws KeyNotFoundException rather than returning a default.
 */
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.ReferenceData;

// Sprite names, colours and timings the client keeps in code rather than in the reference data.
public class HardcodingDatas
{
    // jewel slot backgrounds by slot size
    public Dictionary<RefJewel.JEWEL_SIZE, string> jewel_locked_bg { get; private set; }
    public Dictionary<RefJewel.JEWEL_SIZE, string> jewel_default_bg_before_purchase { get; private set; }
    public Dictionary<RefJewel.JEWEL_SIZE, string> jewel_equip_bg { get; private set; }
    public string jewel_opened_bg { get; private set; }

    // the waiting-room tooltips of an empty player slot
    public Dictionary<BATTLE_PEOPLE_TYPE, string> matching_img_name { get; private set; }
    public Dictionary<BATTLE_PEOPLE_TYPE, string> searching_img_name { get; private set; }

    // skills that throw the victims: delay before they fly, and their motion
    public Dictionary<SKILL_TYPE, float> flyingskill_times { get; private set; }
    public Dictionary<SKILL_TYPE, ANIMATION_TYPE> flyingskill_motions { get; private set; }

    public Dictionary<JUST_NOTICE_TYPE, string> player_notice_sprite_names { get; private set; }
    public Dictionary<HARDCODING_COLOR, Color> color_datas { get; private set; }

    // resort icons by the index of the next building grade
    public List<string> island_icons { get; private set; }

    public HardcodingDatas()
    {
        jewel_locked_bg = new Dictionary<RefJewel.JEWEL_SIZE, string>();
        jewel_default_bg_before_purchase = new Dictionary<RefJewel.JEWEL_SIZE, string>();
        jewel_equip_bg = new Dictionary<RefJewel.JEWEL_SIZE, string>();
        // Every JEWEL_SIZE member gets an entry in all three tables, so a new size needs sprites
        // with the derived names.
        foreach (RefJewel.JEWEL_SIZE size in System.Enum.GetValues(typeof(RefJewel.JEWEL_SIZE)))
        {
            // Sprite names come from the lowercased member name; for example, a size named ABC
            // gives ms_jewel_slot_lock_abc and ms_jewel_slot_equip_abc.
            string suffix = size.ToString().ToLower();
            jewel_locked_bg.Add(size, "ms_jewel_slot_lock_" + suffix);
            jewel_default_bg_before_purchase.Add(size, "ms_jewel_slot_default_" + suffix);
            jewel_equip_bg.Add(size, "ms_jewel_slot_equip_" + suffix);
        }
        jewel_opened_bg = "ms_jewel_slot_open";

        matching_img_name = new Dictionary<BATTLE_PEOPLE_TYPE, string>();
        // Only COMMON_USER and FRIEND have entries in the matching and searching tables.
        matching_img_name.Add(BATTLE_PEOPLE_TYPE.COMMON_USER, "ms_txt_match_user");
        matching_img_name.Add(BATTLE_PEOPLE_TYPE.FRIEND, "ms_txt_match_friend");
        searching_img_name = new Dictionary<BATTLE_PEOPLE_TYPE, string>();
        searching_img_name.Add(BATTLE_PEOPLE_TYPE.COMMON_USER, "ms_txt_search_user");
        searching_img_name.Add(BATTLE_PEOPLE_TYPE.FRIEND, "ms_txt_search_friend");

        flyingskill_times = new Dictionary<SKILL_TYPE, float>();
        // UPPERCUT waits 0.5 s and TYPHOON 1.0 s; keep the timing and motion tables on the same
        // skill keys.
        flyingskill_times.Add(SKILL_TYPE.UPPERCUT, 0.5f);
        flyingskill_times.Add(SKILL_TYPE.TYPHOON, 1.0f);
        flyingskill_motions = new Dictionary<SKILL_TYPE, ANIMATION_TYPE>();
        flyingskill_motions.Add(SKILL_TYPE.UPPERCUT, ANIMATION_TYPE.SKILL_HIT_FLYUP);
        flyingskill_motions.Add(SKILL_TYPE.TYPHOON, ANIMATION_TYPE.SKILL_HIT_PULL);

        player_notice_sprite_names = new Dictionary<JUST_NOTICE_TYPE, string>();
        player_notice_sprite_names.Add(JUST_NOTICE_TYPE.STUN, "ms_txt_stun");

        color_datas = new Dictionary<HARDCODING_COLOR, Color>();
        // Components are RGB from 0 to 1, with alpha left at 1.
        color_datas.Add(HARDCODING_COLOR.MONEY_GREEN, new Color(0.40f, 0.85f, 0.20f));
        color_datas.Add(HARDCODING_COLOR.MONEY_GRAY, new Color(0.55f, 0.55f, 0.55f));

        // There are four icons, so valid indices run from 0 to 3.
        island_icons = new List<string> { "ms_island_01", "ms_island_02", "ms_island_03", "ms_island_04" };
    }
}
