using ROOM_MODE = MarbleGameServer.Enums.SELECTABLES.ROOM_MODE;
using BATTLE_STYLE = MarbleGameServer.Enums.SELECTABLES.BATTLE_STYLE;
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.BattlePlay.MiniGame;

// The battle board of the chosen grade: its blocks and tiles, the cities and their statuses, the players' moves on it,
// the prices, the camera and the scenes played on it. Each scene the server waits for ends with FINISHED_BEHAVIOUR.
public class CGameBoardManager : CSingletonMonobehaviour<CGameBoardManager>
{
    private byte battle_grade_id;
    private bool resources_loaded;
    private CSkillScenario skill_scenario;
    private CCityStatusEffectManager status_effects;
    private GameObject moving_target;
    // statuses on blocks (festival, blackout, ...) with the toll ratio each applies
    private Dictionary<short, Dictionary<STATUS_TYPE, float>> special_cities;
    // the look of the main tiles when the board was laid, to return to after dimming and lifting
    private Dictionary<GameObject, Material> tile_materials;
    private Dictionary<GameObject, Vector3> tile_positions;
    private Material dark_material;

    void Awake()
    {
        skill_scenario = gameObject.AddComponent<CSkillScenario>();
        status_effects = gameObject.AddComponent<CCityStatusEffectManager>();
        special_cities = new Dictionary<short, Dictionary<STATUS_TYPE, float>>();
        tile_materials = new Dictionary<GameObject, Material>();
        tile_positions = new Dictionary<GameObject, Vector3>();
        Citymanager = new CCityManager();
        CityobjectManager = new CCityObjectManager();
        BattleCamera = new CBattleCamera();
    }

    public CBattlePlayUI play_ui
    {
        get { return CUIManager.get_uimanager().get_object(UISTATE.BATTLE_PLAY_ROOM).GetComponent<CBattlePlayUI>(); }
    }

    public CBattlePlayUI get_playui()
    {
        return play_ui;
    }

    public RefBattleGrade battle_grade { get; private set; }
    public ROOM_MODE RoomMode { get; private set; }
    public BATTLE_STYLE BattleStyle { get; private set; }
    public BATTLE_PEOPLE_TYPE battle_people_type { get; private set; }
    public CCityManager Citymanager { get; private set; }
    public CCityObjectManager CityobjectManager { get; private set; }
    public CBattleCamera BattleCamera { get; private set; }
    public CDiceGameManager dicegame_manager { get; private set; }

    private CBlockDatas block_datas
    {
        get { return CSingletonMonobehaviour<CGameReferences>.Instance.dataset_by_mapstyle[battle_grade.map_code].block_datas; }
    }

    private List<GameObject> main_tiles
    {
        get { return CResourceLoader.get_loader().block_set.Tiles[LOAD_TYPE.main]; }
    }

    public void change_battlegrade(byte battle_grade_id)
    {
        this.battle_grade_id = battle_grade_id;
        battle_grade = RefBattleGrade.find_battlegrade_by_grade_id(battle_grade_id);
    }

    public void set_battlestyle(ROOM_MODE mode, BATTLE_STYLE style, BATTLE_PEOPLE_TYPE people_type)
    {
        RoomMode = mode;
        BattleStyle = style;
        battle_people_type = people_type;
    }

    public bool is_tutorial_mode()
    {
        return RoomMode == ROOM_MODE.TUTORIAL;
    }

    // after the players and the board are loaded: a new battle's state, its listener, and the battle's art on the first one
    public void initialize()
    {
        if (!resources_loaded)
        {
            CSingletonMonobehaviour<CEffectManager>.Instance.load();
            CSingletonMonobehaviour<CDiceManager>.Instance.load_resources();
            skill_scenario.load_resources();
            status_effects.initialize();
            CSingletonMonobehaviour<CMultipleUIObjectManager>.Instance.make_objectpool(UISTATE.POPUP_INGAME_CITY_PRICE_BOARD, 16);
            CSingletonMonobehaviour<CMultipleUIObjectManager>.Instance.make_objectpool(UISTATE.POPUP_INGAME_BLOCK_STATE_CHANGED, 4);
            moving_target = (GameObject)Instantiate(Resources.Load("Export/moving_target"));
            moving_target.SetActive(false);
            dark_material = Resources.Load("Materials/block_dark", typeof(Material)) as Material;
            resources_loaded = true;
        }

        remove_all_cities();
        special_cities.Clear();
        dicegame_manager = new CDiceGameManager();
        CSingleton<CPlaydataDispatcher>.Instance.listen(play_ui);
    }

    // the board of this battle: how its tiles look before any scene dims or lifts them, seen from above
    public void load_everytime()
    {
        tile_materials.Clear();
        tile_positions.Clear();
        main_tiles.ForEach(tile =>
        {
            tile_materials.Add(tile, tile.renderer.material);
            tile_positions.Add(tile, tile.transform.position);
        });
        BattleCamera.reset();
    }

    //--------------------------------------------------------------------------
    // blocks and tiles

    public RefBlock find_block(LOAD_TYPE type, short number)
    {
        return block_datas.ref_blocks[type].Find(obj => obj.number == number);
    }

    public GameObject get_tile(LOAD_TYPE type, short index)
    {
        return CResourceLoader.get_loader().block_set.Tiles[type][index];
    }

    public List<short> get_tiles(LOAD_TYPE type, FEATURE feature)
    {
        return block_datas.ref_blocks[type].FindAll(obj => obj.feature_type == feature).ConvertAll(obj => obj.number);
    }

    // the blocks of a resource name
    public List<short> get_tiles(LOAD_TYPE type, string resource)
    {
        return block_datas.ref_blocks[type].FindAll(obj => obj.resource == resource).ConvertAll(obj => obj.number);
    }

    public GameObject get_tile_first_index(LOAD_TYPE type, FEATURE feature)
    {
        return get_tile(type, get_tiles(type, feature)[0]);
    }

    // a line's blocks face away from the board's middle, a quarter turn per line
    public static float get_block_angle(short block_number)
    {
        return 90.0f * (CGameUtility.get_block_section(block_number) - 1);
    }

    // effects face the board's middle
    public static float get_block_angle_for_effect(short block_number)
    {
        return get_block_angle(block_number) + 180.0f;
    }

    // a chain lies along its line
    public static float get_block_angle_for_chain_effect(short block_number)
    {
        return get_block_angle(block_number) + 90.0f;
    }

    public void enable_city_raycast(bool flag)
    {
        main_tiles.ForEach(tile => tile.collider.enabled = flag);
    }

    // only this block can be touched
    public void set_enable_block_collider(short block_number)
    {
        enable_city_raycast(false);
        get_tile(LOAD_TYPE.main, block_number).collider.enabled = true;
    }

    // true: every tile dark; false: every tile as it was
    public void restore_all_to_color(bool darken)
    {
        main_tiles.ForEach(tile => tile.renderer.material = darken ? dark_material : tile_materials[tile]);
    }

    // these cities stand out: their own colour, a little lifted
    public void set_cities_to_brightly(List<RefBlock> blocks)
    {
        blocks.ForEach(block =>
        {
            GameObject tile = get_tile(LOAD_TYPE.main, block.number);
            tile.renderer.material = tile_materials[tile];
            tile.transform.position = tile_positions[tile] + Vector3.up * 0.1f;
        });
    }

    public void restore_all_blockposition()
    {
        main_tiles.ForEach(tile => tile.transform.position = tile_positions[tile]);
    }

    // UPDATE_MOVING_BLOCK_INFO: byte n, then n x (short block, MOVING_SIDE byte, short number)
    public void update_moving_block_info(CPacketParser parser)
    {
        byte count = (byte)parser.pop();
        for (byte i = 0; i < count; ++i)
        {
            short number = (short)parser.pop();
            RefMovingBlock.MOVING_SIDE side = (RefMovingBlock.MOVING_SIDE)(byte)parser.pop();
            short moving_number = (short)parser.pop();
            get_tile(LOAD_TYPE.main, number).GetComponentInChildren<CAutoMovingBlockBuilding>().refresh(side, moving_number);
        }
    }

    //--------------------------------------------------------------------------
    // moving

    public void show_movingtarget(bool visible, Vector3 position)
    {
        moving_target.transform.position = position;
        moving_target.SetActive(visible);
    }

    public void move_begin_camera_action(Transform target, byte player_index)
    {
        BattleCamera.change_target(target);
        CSingletonMonobehaviour<CCameraUtil>.Instance.zoom_in();
    }

    // the road of a move: the main blocks after the current one, the last step on the target tile of its road
    private void set_path(CPlayerMover mover, LOAD_TYPE type, short tile_index, byte steps)
    {
        int count = main_tiles.Count;
        mover.clear_path();
        for (int i = 1; i < steps; ++i)
        {
            mover.add_path(get_tile(LOAD_TYPE.main, (short)((mover.CurrentCell + i) % count)));
        }
        mover.add_path(get_tile(type, tile_index));
    }

    // passing the start pays the salary
    private void on_pass_start(CPlayer player)
    {
        play_ui.on_update_playermoneyinfo(player.PlayerIndex);
        player.change_face(FACE_TYPE.happy);
        play_ui.show_playerface_ui(player, FEELING.HAPPY);
    }

    public void move(byte player_index, LOAD_TYPE type, short position_index, short tile_index, byte steps, short need_time)
    {
        CPlayer player = CSingleton<CPlayerManager>.Instance.get_player(player_index);
        CPlayerMover mover = player.GetComponent<CPlayerMover>();
        set_path(mover, type, tile_index, steps);
        show_movingtarget(true, get_tile(type, tile_index).transform.position);
        move_begin_camera_action(player.transform, player_index);
        player.play_animation(ANIMATION_TYPE.WALKING);
        mover.reserve_to_move();
        mover.move(false, 1, player_index, position_index,
            () => finish_moving(player_index, position_index),
            () => on_pass_start(player));
    }

    // a moving block carries the player on
    public void start_automoving(byte player_index, LOAD_TYPE type, short position_index, short tile_index, byte steps, short need_time)
    {
        move(player_index, type, position_index, tile_index, steps, need_time);
    }

    public void skill_move(short skill_id, byte player_index, LOAD_TYPE type, short position_index, short tile_index, byte steps, short need_time)
    {
        CPlayerMover mover = CSingleton<CPlayerManager>.Instance.get_player(player_index).GetComponent<CPlayerMover>();
        set_path(mover, type, tile_index, steps);
        StartCoroutine(skill_scenario.run_skill_moving(skill_id, player_index, 1, position_index));
    }

    public void jump(byte player_index, LOAD_TYPE type, short position_index)
    {
        CPlayerMover mover = CSingleton<CPlayerManager>.Instance.get_player(player_index).GetComponent<CPlayerMover>();
        mover.set_position_to(position_index);
        mover.set_position(get_tile(type, position_index).transform.position);
        mover.lookat_to_camera();
        send_finish_behaviour();
    }

    public void finish_moving(byte player_index, short position_index)
    {
        CSingleton<CPlayerManager>.Instance.get_player(player_index).GetComponent<CPlayerMover>().set_position_to(position_index);
        send_finish_behaviour();
    }

    public void set_players_to_current_position()
    {
        CSingleton<CPlayerManager>.Instance.get_players().ForEach(player => player.GetComponent<CPlayerMover>().goto_current_position());
    }

    // UPDATE_PLAYERS_POSITION: byte n, then n x (byte player, short block)
    public void on_update_players_position(CPacketParser parser)
    {
        byte count = (byte)parser.pop();
        for (byte i = 0; i < count; ++i)
        {
            CPlayer player = CSingleton<CPlayerManager>.Instance.get_player((byte)parser.pop());
            CPlayerMover mover = player.GetComponent<CPlayerMover>();
            mover.set_position_to((short)parser.pop());
            mover.goto_current_position();
        }
    }

    //--------------------------------------------------------------------------
    // cities

    public void generate_city(byte player_index, byte alliance_index, short city_number, List<byte> build_complete_list)
    {
        CPlayer player = CSingleton<CPlayerManager>.Instance.get_player(player_index);
        Citymanager.add(city_number, player.StrongboxIndex, alliance_index);
        CCity city = Citymanager.get_cityinfo(city_number);
        for (byte i = 0; i < build_complete_list.Count; ++i)
        {
            if (build_complete_list[i] == 1)
            {
                Citymanager.add_object(city, i);
            }
        }
        CityobjectManager.refresh(player);
    }

    public void remove_city(short number)
    {
        Citymanager.remove_city(number);
        CityobjectManager.refresh_all();
    }

    public void remove_all_cities(byte player_index)
    {
        CPlayer player = CSingleton<CPlayerManager>.Instance.get_player(player_index);
        Citymanager.remove_all_cities(player);
        CityobjectManager.refresh(player);
    }

    public void remove_all_cities()
    {
        Citymanager.clear();
        CityobjectManager.refresh_all();
    }

    // logs the cities as the client holds them, around each update from the server
    public void check_building_data()
    {
        foreach (KeyValuePair<short, CCity> kvp in Citymanager.get_all_cities())
        {
            Debug.Log(string.Format("city {0}: strongbox {1}, alliance {2}, built {3}", kvp.Key, kvp.Value.StrongboxIndex,
                kvp.Value.AllianceIndex, string.Join(",", kvp.Value.BuiltObjects.ConvertAll(obj => obj.ToString()).ToArray())));
        }
    }

    private void set_city_status(short number, STATUS_TYPE type, float toll_ratio)
    {
        if (!special_cities.ContainsKey(number))
        {
            special_cities.Add(number, new Dictionary<STATUS_TYPE, float>());
        }
        special_cities[number][type] = toll_ratio;
    }

    // ADD_TO_SPECIAL_CITY: short block, STATUS_TYPE byte, float toll ratio
    public void addto_special_city(CPacketParser parser)
    {
        short number = (short)parser.pop();
        STATUS_TYPE type = (STATUS_TYPE)(byte)parser.pop();
        set_city_status(number, type, (float)parser.pop());
        StartCoroutine(status_effects.play_effect(get_tile(LOAD_TYPE.main, number).transform.position, type, number));
    }

    // ADD_MAINTENANCE: as ADD_TO_SPECIAL_CITY
    public void add_maintenance(CPacketParser parser)
    {
        addto_special_city(parser);
    }

    // UPDATE_SPECIAL_CITY: byte n, then n x (short block, STATUS_TYPE byte, float toll ratio); every status on the board
    public void update_specialcities(CPacketParser parser)
    {
        special_cities.Clear();
        byte count = (byte)parser.pop();
        for (byte i = 0; i < count; ++i)
        {
            short number = (short)parser.pop();
            STATUS_TYPE type = (STATUS_TYPE)(byte)parser.pop();
            set_city_status(number, type, (float)parser.pop());
        }
        dock_city_statuses();
    }

    public void remove_city_status(short number, STATUS_TYPE type)
    {
        if (special_cities.ContainsKey(number))
        {
            special_cities[number].Remove(type);
        }
        dock_city_statuses();
    }

    private void dock_city_statuses()
    {
        status_effects.clear();
        foreach (KeyValuePair<short, Dictionary<STATUS_TYPE, float>> city in special_cities)
        {
            foreach (STATUS_TYPE type in city.Value.Keys)
            {
                status_effects.docking(get_tile(LOAD_TYPE.main, city.Key).transform.position, type, city.Key, false);
            }
        }
    }

    //--------------------------------------------------------------------------
    // prices

    // the block's statuses multiply its toll
    public float get_tollcost_percentage(short block_number)
    {
        float ratio = 1.0f;
        if (special_cities.ContainsKey(block_number))
        {
            foreach (float status_ratio in special_cities[block_number].Values)
            {
                ratio *= status_ratio;
            }
        }
        return ratio;
    }

    public long calc_tollcosts(CCity city)
    {
        return (long)(city.get_tollcost(battle_grade_id) * get_tollcost_percentage(city.RefCity.number));
    }

    // option_ratio: the share a sale option adds to the worth (0 for none)
    public long calc_worthcost_for_sale_with_option(CCity city, float option_ratio)
    {
        return (long)(city.get_worthcost_for_sale(battle_grade_id) * (1.0f + option_ratio));
    }

    // the cost of each building slot in this grade
    public List<long> calc_buycosts(RefBlock refblock)
    {
        List<long> costs = new List<long>();
        for (byte i = 0; i < refblock.build_limit; ++i)
        {
            costs.Add(refblock.get_buycost(battle_grade_id, i));
        }
        return costs;
    }

    //--------------------------------------------------------------------------
    // players

    public void on_update_playermoneyinfo(byte player_index, long cost, long current_money)
    {
        CSingleton<CPlayerManager>.Instance.get_player(player_index).get_moneymanager().update_money(current_money);
    }

    // a bankrupt player leaves the board
    public void remove_player(byte player_index)
    {
        CPlayer player = CSingleton<CPlayerManager>.Instance.get_player(player_index);
        player.GetComponent<CPlayerMover>().clear_resource();
        player.set_visible(false);
    }

    // NOTIFY_PLAYER_STATUS: byte player, BATTLE_PLAYER_STATUS byte, byte remaining turns, float ratio
    public void on_notify_player_status(CPacketParser parser)
    {
        CPlayer player = CSingleton<CPlayerManager>.Instance.get_player((byte)parser.pop());
        BATTLE_PLAYER_STATUS status = (BATTLE_PLAYER_STATUS)(byte)parser.pop();
        byte remain_turn = (byte)parser.pop();
        parser.pop();   // the ratio, for the player's info bar
        // stunned until the info bar takes the status off
        if (status == BATTLE_PLAYER_STATUS.STUN && remain_turn > 0)
        {
            player.play_animation(ANIMATION_TYPE.SKILL_HIT_STUN);
            player.lock_available_animations(ANIMATION_TYPE.SKILL_HIT_STUN);
        }
    }

    public void on_open_spellcard(byte player_index, short chance_card_id)
    {
        BattleCamera.change_target(CSingleton<CPlayerManager>.Instance.get_player(player_index).transform);
    }

    //--------------------------------------------------------------------------
    // skills

    public void run_skilleffect(byte player_index, SKILL_TYPE skill_type)
    {
        CPlayer player = CSingleton<CPlayerManager>.Instance.get_player(player_index);
        RefSkill refskill = RefSkill.find_skill(player.character);
        player.play_animation(ANIMATION_TYPE.SKILL_BEGIN);
        StartCoroutine(skill_scenario.run_skill_effect(refskill.id, PHASE.BEGIN, player.transform.position, player.transform.rotation,
            false, player_index, player.AllianceIndex));
    }

    // SKILL_RESULT: the skill's effect on the blocks it changed; nothing is read after the block list
    public void on_skill_result(byte owner_index, byte target_index, short skill_id, List<short> blocks, CPacketParser parser)
    {
        CSingleton<CPlaydataDispatcher>.Instance.lock_on();
        StartCoroutine(skill_scenario.run_skill_change_building(skill_id, PHASE.END, blocks));
    }

    // SKILL_FLYING: byte owner, byte n, then n x (byte victim, short block the victim lands on)
    public void on_skill_flying(CPacketParser parser)
    {
        CPlayer owner = CSingleton<CPlayerManager>.Instance.get_player((byte)parser.pop());
        Dictionary<CPlayer, short> victims = new Dictionary<CPlayer, short>();
        byte count = (byte)parser.pop();
        for (byte i = 0; i < count; ++i)
        {
            CPlayer victim = CSingleton<CPlayerManager>.Instance.get_player((byte)parser.pop());
            victims.Add(victim, (short)parser.pop());
        }
        CSingleton<CPlaydataDispatcher>.Instance.lock_on();
        StartCoroutine(skill_scenario.run_skill_uppercut(RefSkill.find_skill(owner.character), PHASE.END, victims, owner));
    }

    // the player does not use the active skill this time
    public void donot_use_skill_now()
    {
        send_finish_behaviour();
    }

    //--------------------------------------------------------------------------
    // the server's waiting

    public void send_finish_behaviour()
    {
        CPacket msg = CPacket.create(PROTOCOL.PLAY_DATA);
        msg.push(PLAY_DATA_TYPE.FINISHED_BEHAVIOUR);
        msg.send();
    }

    // WAITING_CLIENT_REPLY: the scene lasts this long
    public void delay_finish(float seconds)
    {
        StartCoroutine(CHelper.waiting_and(seconds, send_finish_behaviour));
    }

    //--------------------------------------------------------------------------
    // the end

    // the values of GAME_RESULT are the result popup's (CGameResultUI) to read
    public void show_game_result_ui(CPacketParser parser)
    {
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_RESULT).GetComponent<CGameResultUI>().refresh(parser);
    }

    // the game result is up: nothing on the board waits for a touch or plays any more
    public void clear_when_battle_finish()
    {
        CSingletonMonobehaviour<CSinglePriceBoardManager>.Instance.hide_all();
        CSingletonMonobehaviour<CDiceManager>.Instance.hide_all();
        CHelper.visible_block_highlight(false);
        show_movingtarget(false, Vector3.zero);
        skill_scenario.clear_all_effects();
        restore_all_to_color(false);
        restore_all_blockposition();
    }

    // leaving the battle
    public void clear_game_resources()
    {
        clear_when_battle_finish();
        remove_all_cities();
        special_cities.Clear();
        status_effects.clear();
        CSingletonMonobehaviour<CEffectManager>.Instance.clear();
        CSingleton<CPlayerManager>.Instance.get_players().ForEach(player =>
        {
            player.GetComponent<CPlayerMover>().clear_resource();
            player.set_visible(false);
        });
    }
}
