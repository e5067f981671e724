/*
 * Reads every reference table into the dictionaries and lists below the first time load is called,
 * and keeps them for the life of the singleton. load registers one handler per table with a
 * CReferenceLoader through add_table and runs the loader. It then uses the battle grades just read
 * to register each map's block, chance card and mission tables, and runs the loader a second time.
 * Every row goes through is_service first, so a row marked out of service never reaches any table.
 * Every property is null until load has run, so callers must call load before reading them.
 */
using System.Collections.Generic;
using MarbleGameServer.BattlePlay.MiniGame;
using UnityEngine;
using MarbleGameServer;
using MarbleGameServer.BattlePlay.CreditCard;
using MarbleGameServer.Character;
using MarbleGameServer.ReferenceData;

// The game's reference tables, read once from Resources/ReferenceData/<table>.xml.
public class CGameReferences : CSingletonMonobehaviour<CGameReferences>
{
    /// <summary>
    /// Set at the start of load, before any table is read, so any later call to load returns at
    /// once and never reads the tables again.
    /// </summary>
    bool loaded = false;

    /// <summary>
    /// Each keyed table below holds one row per key, taken from the field named in its Add call in
    /// load; each list holds every served row in the order read, repeats included.
    /// </summary>
    public Dictionary<string, RefTextData> ref_textdatas { get; private set; }
    public Dictionary<VIBE_CODES, RefVibe> ref_vibes { get; private set; }
    public Dictionary<short, RefItem> ref_items { get; private set; }
    public Dictionary<ITEM_CATEGORY, RefPointMarketUI> ref_pointmarket_ui { get; private set; }
    public List<RefLevel> ref_levels { get; private set; }
    public List<RefVipData> ref_vip_datas { get; private set; }
    public List<RefAttendanceBenefit> ref_attendance_benefits { get; private set; }
    public List<RefNationalFlag> ref_national_flags { get; private set; }
    public List<RefTicket> ref_ticket { get; private set; }

    public List<RefSkill> ref_skills { get; private set; }
    public Dictionary<short, RefCharacter> characters { get; private set; }
    /// <summary>
    /// Holds the same RefCharacter objects as characters, in the order their rows were read.
    /// </summary>
    public List<RefCharacter> characters_list { get; private set; }
    public List<RefCharacterLevel> ref_character_levels { get; private set; }
    public Dictionary<byte, RefCharacterUpgrade> ref_character_upgrade { get; private set; }
    public List<RefCharacterSell> ref_character_sells { get; private set; }
    public Dictionary<CHARACTER_STAT, RefCharacterStat> ref_character_stats { get; private set; }
    public List<RefCharacterStatPoint> ref_character_statpoints { get; private set; }
    public Dictionary<short, RefCharacterTall> ref_character_talls { get; private set; }
    public Dictionary<short, RefPassiveSkill> ref_passive_skills { get; private set; }
    public List<RefPassiveSkillCondition> ref_passiveskill_conditions { get; private set; }
    /// <summary>
    /// One animation set per character id, holding that character's CAnimationData rows under their
    /// animation type.
    /// </summary>
    public Dictionary<short, CPlayerAnimationSet> player_animations { get; private set; }

    public Dictionary<short, RefJewel> ref_jewels { get; private set; }
    public List<RefJewelRecipe> ref_jewelrecipe { get; private set; }
    public List<RefJewelRecipeMenu> ref_jewelrecipe_menu { get; private set; }
    public Dictionary<short, RefJewelSlot> ref_jewelslots { get; private set; }
    public List<RefJewelSpecialSkill> ref_jewel_special_skills { get; private set; }
    public List<RefMakingLevel> ref_making_levels { get; private set; }
    public List<RefStuff> ref_stuffs { get; private set; }

    public Dictionary<short, RefCharacterGacha> ref_character_gachas { get; private set; }
    public Dictionary<ITEM_CATEGORY, List<RefShopLayout>> ref_shoplayouts { get; private set; }
    public Dictionary<short, RefCharacterCoupon> ref_character_coupons { get; private set; }
    public Dictionary<short, RefEmoticon> ref_emoticons { get; private set; } // by item id

    public Dictionary<string, RefDice> ref_dices { get; private set; } // by group id
    public Dictionary<short, RefDiceSkill> ref_dice_skills { get; private set; }

    public List<RefBattleChannel> ref_battlechannels { get; private set; }
    public List<RefBattleGrade> ref_battlegrade { get; private set; }
    /// <summary>
    /// Filled only in the second pass of load, with one entry per distinct map code found in
    /// ref_battlegrade.
    /// </summary>
    public Dictionary<string, CReferenceDataSet> dataset_by_mapstyle { get; private set; } // by map code
    public List<RefBattleGift> ref_battle_gift { get; private set; }
    public Dictionary<short, RefActionCard> ref_actioncards { get; private set; }
    public Dictionary<short, List<RefSkillResource>> ref_skillresources { get; private set; } // by skill id
    public Dictionary<string, RefEffect> refeffects { get; private set; }
    public Dictionary<UI_TYPE, List<RefTeamColorUI>> ref_teamcolor_ui { get; private set; }
    public List<RefMapBuildingColor> ref_map_building_colors { get; private set; }
    public Dictionary<STATUS_TYPE, RefCityStatusEffect> ref_citystatus_effects { get; private set; }
    public Dictionary<GAME_STATUS, RefSystemMsg> ref_system_msg { get; private set; }
    public Dictionary<COP_CREDITCARD, RefCreditcardFeature> ref_creditcard_feature { get; private set; }
    public Dictionary<short, RefCreditCard> ref_creditcards { get; private set; }
    public Dictionary<short, RefCharSkillOp> ref_charskill_ops { get; private set; }
    public List<RefDiceLevel> ref_dice_levels { get; private set; }
    public Dictionary<CDiceGameManager.PRIZE_TYPE, RefDiceGamePrize> ref_dicegame_prize { get; private set; }
    public List<RefTutorialScene> ref_tutorial_scenes { get; private set; }

    // a row is in service unless its "service" attribute is 0
    public bool is_service(Dictionary<string, string> param)
    {
        // Example: a row with no service attribute, or with service="1", is served; service="0" is
        // skipped; any other value is served too.
        return !param.ContainsKey("service") || param["service"] != "0";
    }

    /// <summary>
    /// Calls fn once per effect row, in the dictionary's enumeration order. It needs load to have
    /// run first. fn must not add to or remove from refeffects, or the enumeration throws.
    /// </summary>
    public void each_effects(System.Action<RefEffect> fn)
    {
        foreach (RefEffect effect in refeffects.Values)
        {
            fn(effect);
        }
    }

    public void load()
    {
        if (loaded)
        {
            return;
        }
        loaded = true;

        // The same loader receives the map tables after the first loader.load call below.
        CReferenceLoader loader = new CReferenceLoader();

        // a table's rows are read in the order added here: the ones a row points at come first
        ref_textdatas = new Dictionary<string, RefTextData>();
        // Dictionary.Add throws on a repeated key, so each served textdata row must carry a unique
        // code; the same holds for every keyed table in load.
        add_table(loader, "textdata", param => { var data = new RefTextData(param); ref_textdatas.Add(data.code, data); });
        ref_vibes = new Dictionary<VIBE_CODES, RefVibe>();
        add_table(loader, "vibe", param => { var data = new RefVibe(param); ref_vibes.Add(data.code, data); });
        ref_items = new Dictionary<short, RefItem>();
        add_table(loader, "item", param => { var data = new RefItem(param); ref_items.Add(data.id, data); });
        ref_pointmarket_ui = new Dictionary<ITEM_CATEGORY, RefPointMarketUI>();
        add_table(loader, "pointmarket_ui", param => { var data = new RefPointMarketUI(param); ref_pointmarket_ui.Add(data.category, data); });
        ref_levels = new List<RefLevel>();
        add_table(loader, "level", param => ref_levels.Add(new RefLevel(param)));
        ref_vip_datas = new List<RefVipData>();
        add_table(loader, "vip_data", param => ref_vip_datas.Add(new RefVipData(param)));
        ref_attendance_benefits = new List<RefAttendanceBenefit>();
        add_table(loader, "attendance_benefit", param => ref_attendance_benefits.Add(new RefAttendanceBenefit(param)));
        ref_national_flags = new List<RefNationalFlag>();
        add_table(loader, "national_flag", param => ref_national_flags.Add(new RefNationalFlag(param)));
        ref_ticket = new List<RefTicket>();
        add_table(loader, "ticket", param => ref_ticket.Add(new RefTicket(param)));

        ref_skills = new List<RefSkill>();
        add_table(loader, "skill", param => ref_skills.Add(new RefSkill(param)));
        characters = new Dictionary<short, RefCharacter>();
        characters_list = new List<RefCharacter>();
        // Each character row goes into both the id dictionary and the ordered list, so the two
        // hold the same objects.
        add_table(loader, "character", param => { var data = new RefCharacter(param); characters.Add(data.id, data); characters_list.Add(data); });
        ref_character_levels = new List<RefCharacterLevel>();
        add_table(loader, "character_level", param => ref_character_levels.Add(new RefCharacterLevel(param)));
        ref_character_upgrade = new Dictionary<byte, RefCharacterUpgrade>();
        add_table(loader, "character_upgrade", param => { var data = new RefCharacterUpgrade(param); ref_character_upgrade.Add(data.grade, data); });
        ref_character_sells = new List<RefCharacterSell>();
        add_table(loader, "character_sell", param => ref_character_sells.Add(new RefCharacterSell(param)));
        ref_character_stats = new Dictionary<CHARACTER_STAT, RefCharacterStat>();
        add_table(loader, "character_stat", param => { var data = new RefCharacterStat(param); ref_character_stats.Add(data.stat, data); });
        ref_character_statpoints = new List<RefCharacterStatPoint>();
        add_table(loader, "character_statpoint", param => ref_character_statpoints.Add(new RefCharacterStatPoint(param)));
        ref_character_talls = new Dictionary<short, RefCharacterTall>();
        add_table(loader, "character_tall", param => { var data = new RefCharacterTall(param); ref_character_talls.Add(data.id, data); });
        ref_passive_skills = new Dictionary<short, RefPassiveSkill>();
        add_table(loader, "passive_skill", param => { var data = new RefPassiveSkill(param); ref_passive_skills.Add(data.idx, data); });
        ref_passiveskill_conditions = new List<RefPassiveSkillCondition>();
        add_table(loader, "passiveskill_condition", param => ref_passiveskill_conditions.Add(new RefPassiveSkillCondition(param)));
        player_animations = new Dictionary<short, CPlayerAnimationSet>();
        add_table(loader, "player_animation", param =>
        {
            var data = new CAnimationData(param);
            // The first row of a character id creates that id's set; later rows of the same id add
            // to it.
            if (!player_animations.ContainsKey(data.char_id))
            {
                player_animations.Add(data.char_id, new CPlayerAnimationSet());
            }
            player_animations[data.char_id].Resources.Add(data.type, data);
        });

        ref_jewels = new Dictionary<short, RefJewel>();
        add_table(loader, "jewel", param => { var data = new RefJewel(param); ref_jewels.Add(data.idx, data); });
        ref_jewelrecipe = new List<RefJewelRecipe>();
        add_table(loader, "jewel_recipe", param => ref_jewelrecipe.Add(new RefJewelRecipe(param)));
        ref_jewelrecipe_menu = new List<RefJewelRecipeMenu>();
        add_table(loader, "jewel_recipe_menu", param => ref_jewelrecipe_menu.Add(new RefJewelRecipeMenu(param)));
        ref_jewelslots = new Dictionary<short, RefJewelSlot>();
        add_table(loader, "jewel_slot", param => { var data = new RefJewelSlot(param); ref_jewelslots.Add(data.slot_number, data); });
        ref_jewel_special_skills = new List<RefJewelSpecialSkill>();
        add_table(loader, "jewel_special_skill", param => ref_jewel_special_skills.Add(new RefJewelSpecialSkill(param)));
        ref_making_levels = new List<RefMakingLevel>();
        add_table(loader, "making_level", param => ref_making_levels.Add(new RefMakingLevel(param)));
        ref_stuffs = new List<RefStuff>();
        add_table(loader, "stuff", param => ref_stuffs.Add(new RefStuff(param)));

        ref_character_gachas = new Dictionary<short, RefCharacterGacha>();
        add_table(loader, "character_gacha", param => { var data = new RefCharacterGacha(param); ref_character_gachas.Add(data.idx, data); });
        ref_shoplayouts = new Dictionary<ITEM_CATEGORY, List<RefShopLayout>>();
        add_table(loader, "shop_layout", param =>
        {
            var data = new RefShopLayout(param);
            // The first layout of a category creates that category's list. For example, three DICE
            // rows and one EMOTICON row give two keys, holding three layouts and one, in row
            // order.
            if (!ref_shoplayouts.ContainsKey(data.category))
            {
                ref_shoplayouts.Add(data.category, new List<RefShopLayout>());
            }
            ref_shoplayouts[data.category].Add(data);
        });
        ref_character_coupons = new Dictionary<short, RefCharacterCoupon>();
        add_table(loader, "character_coupon", param => { var data = new RefCharacterCoupon(param); ref_character_coupons.Add(data.idx, data); });
        ref_emoticons = new Dictionary<short, RefEmoticon>();
        add_table(loader, "emoticon", param => { var data = new RefEmoticon(param); ref_emoticons.Add(data.item_id, data); });

        ref_dices = new Dictionary<string, RefDice>();
        add_table(loader, "dice", param => { var data = new RefDice(param); ref_dices.Add(data.group_id, data); });
        // Dice effects have no table of their own: each row is filed under its dice, in that
        // dice's refdice_effects, and grouped by animation name. The dice table is registered
        // above, so its groups exist when these rows arrive. An effect whose group_id has no
        // served dice row throws KeyNotFoundException.
        add_table(loader, "dice_effect", param =>
        {
            var data = new RefDiceEffect(param);
            Dictionary<string, List<RefDiceEffect>> effects = ref_dices[data.group_id].refdice_effects;
            if (!effects.ContainsKey(data.ani_name))
            {
                effects.Add(data.ani_name, new List<RefDiceEffect>());
            }
            effects[data.ani_name].Add(data);
        });
        ref_dice_skills = new Dictionary<short, RefDiceSkill>();
        add_table(loader, "dice_skill", param => { var data = new RefDiceSkill(param); ref_dice_skills.Add(data.idx, data); });

        ref_battlechannels = new List<RefBattleChannel>();
        add_table(loader, "battle_channel", param => ref_battlechannels.Add(new RefBattleChannel(param)));
        ref_battlegrade = new List<RefBattleGrade>();
        add_table(loader, "battle_grade", param => ref_battlegrade.Add(new RefBattleGrade(param)));
        ref_battle_gift = new List<RefBattleGift>();
        add_table(loader, "battle_gift", param => ref_battle_gift.Add(new RefBattleGift(param)));
        ref_actioncards = new Dictionary<short, RefActionCard>();
        add_table(loader, "action_card", param => { var data = new RefActionCard(param); ref_actioncards.Add(data.id, data); });
        ref_skillresources = new Dictionary<short, List<RefSkillResource>>();
        add_table(loader, "skill_resource", param =>
        {
            var data = new RefSkillResource(param);
            // Several resource rows can share one skill, so each skill id maps to the list of its
            // rows in read order.
            if (!ref_skillresources.ContainsKey(data.fk_skill_id))
            {
                ref_skillresources.Add(data.fk_skill_id, new List<RefSkillResource>());
            }
            ref_skillresources[data.fk_skill_id].Add(data);
        });
        refeffects = new Dictionary<string, RefEffect>();
        add_table(loader, "effect", param => { var data = new RefEffect(param); refeffects.Add(data.id, data); });
        ref_teamcolor_ui = new Dictionary<UI_TYPE, List<RefTeamColorUI>>();
        add_table(loader, "teamcolor_ui", param =>
        {
            var data = new RefTeamColorUI(param);
            if (!ref_teamcolor_ui.ContainsKey(data.ui_type))
            {
                ref_teamcolor_ui.Add(data.ui_type, new List<RefTeamColorUI>());
            }
            ref_teamcolor_ui[data.ui_type].Add(data);
        });
        ref_map_building_colors = new List<RefMapBuildingColor>();
        add_table(loader, "map_building_color", param => ref_map_building_colors.Add(new RefMapBuildingColor(param)));
        ref_citystatus_effects = new Dictionary<STATUS_TYPE, RefCityStatusEffect>();
        add_table(loader, "citystatus_effect", param => { var data = new RefCityStatusEffect(param); ref_citystatus_effects.Add(data.type, data); });
        ref_system_msg = new Dictionary<GAME_STATUS, RefSystemMsg>();
        add_table(loader, "system_msg", param => { var data = new RefSystemMsg(param); ref_system_msg.Add(data.status, data); });
        ref_creditcard_feature = new Dictionary<COP_CREDITCARD, RefCreditcardFeature>();
        add_table(loader, "creditcard_feature", param => { var data = new RefCreditcardFeature(param); ref_creditcard_feature.Add(data.op_credit, data); });
        ref_creditcards = new Dictionary<short, RefCreditCard>();
        add_table(loader, "creditcard", param => { var data = new RefCreditCard(param); ref_creditcards.Add(data.idx, data); });
        ref_charskill_ops = new Dictionary<short, RefCharSkillOp>();
        add_table(loader, "charskill_op", param => { var data = new RefCharSkillOp(param); ref_charskill_ops.Add(data.idx, data); });
        ref_dice_levels = new List<RefDiceLevel>();
        add_table(loader, "dice_level", param => ref_dice_levels.Add(new RefDiceLevel(param)));
        ref_dicegame_prize = new Dictionary<CDiceGameManager.PRIZE_TYPE, RefDiceGamePrize>();
        add_table(loader, "dicegame_prize", param => { var data = new RefDiceGamePrize(param); ref_dicegame_prize.Add(data.prize_type, data); });
        ref_tutorial_scenes = new List<RefTutorialScene>();
        add_table(loader, "tutorial_scene", param => ref_tutorial_scenes.Add(new RefTutorialScene(param)));
        add_table(loader, "tutorial_speech", param =>
        {
            var data = new COperatorSpeechData(param);
            // Each speech is attached to the scene read above whose idx equals its scene_idx. Find
            // returns null when no served scene matches, and the Add then throws
            // NullReferenceException, so a scene must be in service whenever its speeches are.
            ref_tutorial_scenes.Find(obj => obj.idx == data.scene_idx).speeches.Add(data);
        });
        // Runs the handlers registered so far. ref_battlegrade is filled by these handlers, so the
        // map tables below can only be chosen after this call.
        loader.load();

        // then the board, chance cards and missions of each map the grades play on
        dataset_by_mapstyle = new Dictionary<string, CReferenceDataSet>();
        // Each distinct map code is loaded once. For example, grades on maps X, X and Y give two
        // datasets, and the second X grade is skipped at the ContainsKey check.
        foreach (RefBattleGrade grade in ref_battlegrade)
        {
            if (dataset_by_mapstyle.ContainsKey(grade.map_code))
            {
                continue;
            }
            CReferenceDataSet dataset = new CReferenceDataSet(grade.map_code);
            // Each table name is a prefix plus the map code, so map code M gives block_M,
            // chancecard_M and mission_M; each call is handed the shared loader.
            dataset.block_datas.load(loader, "block_" + grade.map_code);
            dataset.load_chancecard(loader, "chancecard_" + grade.map_code);
            dataset.load_mission(loader, "mission_" + grade.map_code);
            dataset_by_mapstyle.Add(grade.map_code, dataset);
        }
        // Runs the second pass, for the map tables added in the loop above.
        loader.load();
    }

    /// <summary>
    /// Wraps fn for one table. The handler given to the loader parses the table's text with the
    /// shared CMirotraXmlReader, looking for rows named tagname. It passes a row's attributes to fn
    /// only when is_service accepts them.
    /// </summary>
    void add_table(CReferenceLoader loader, string tagname, CMirotraXmlReader.RowFunc fn)
    {
        loader.add_func(tagname, delegate (string text) {
            CSingleton<CMirotraXmlReader>.Instance.read_from_xml(text, tagname, delegate (Dictionary<string, string> param) {
                if (is_service(param))
                {
                    fn(param);
                }
            });
        });
    }
}
