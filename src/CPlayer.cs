/*
 * Unity component for one board player. It holds reference data for the character and dice,
 * profile values read from the server, a strongbox money manager, and animation, face and effect
 * state. Awake adds the effect, card and transparency components and creates the collections.
 * initialize must supply a known character id before the animation, transparency and profile
 * methods, because they index by refcharacter.id or use statistics. play_animation is gated by a
 * whitelist of allowed types. It stops every animation sound for the character, plays the new
 * sound and effect, then plays or cross-fades the clip.
 */
using System.Collections;
using MarbleGameServer.BattlePlay;
using MarbleGameServer.Dice;
using System;
using System.Collections.Generic;
using UnityEngine;

/*!
 * \brief  플레이어 컨트롤 클래스
 * \details 게임 플레이어를 구현한 클래스
 * \
 */
public class CPlayer : MonoBehaviour
{
    private PLAYER_SLOT_STATE slot_type;
    private MarbleGameServer.ReferenceData.RefCharacter refcharacter;
    private MarbleGameServer.ReferenceData.RefDice refdice;
    private MarbleGameServer.BattlePlay.CStrongBox money_manager;
    /// <summary>
    /// Also offsets the shadow resource that set_visible hides.
    /// </summary>
    private byte player_index;
    private string nickname;
    private string profile_image_url;
    private CPlayerCardManager card_manager;
    private byte strongbox_index;
    private byte alliance_index;
    private long account_gamemoney;
    /// <summary>
    /// Whitelist checked by play_animation. It is filled with every type by
    /// unlock_available_animations and narrowed by lock_available_animations.
    /// </summary>
    private List<ANIMATION_TYPE> available_animations_types;

    public PLAYER_SLOT_STATE SlotType
    {
        get
        {
            return this.slot_type;
        }
    }

    public MarbleGameServer.ReferenceData.RefCharacter RefChar
    {
        get
        {
            return this.refcharacter;
        }
    }

    public MarbleGameServer.Dice.CUserDice dice { get; private set; }
    public MarbleGameServer.ReferenceData.RefDice Refdice { get { return this.refdice; } }
    public byte PlayerIndex { get { return this.player_index; } }
    public string Nickname { get { return this.nickname; } }
    public string ProfileImageUrl { get { return this.profile_image_url; } }
    public byte StrongboxIndex { get { return this.strongbox_index; } }
    public byte AllianceIndex { get { return this.alliance_index; } }
    public long AccountGamemoney { get { return this.account_gamemoney; } }
    public SkinnedMeshRenderer skinned_renderer { get; private set; }
    public MarbleGameServer.BattlePlay.CreditCard.CCreditCard creditcard { get; private set; }
    public PLAYER_BATTLE_STATE battle_state { get; private set; }
    public byte ui_slot_index { get; private set; }
    public MarbleGameServer.BattlePlay.BattleStatistics statistics { get; private set; }
    public string social_user_id { get; private set; }
    public short national_flag_idx { get; private set; }

    /// <summary>
    /// An unknown id logs an error, nulls refcharacter and returns before statistics is created.
    /// Later calls that use either depend on a valid id.
    /// </summary>
    public void initialize(short char_id)
    {
        if (false == CSingletonMonobehaviour<CGameReferences>.Instance.characters.ContainsKey(char_id))
        {
            Debug.LogError("[ERROR] No matched character. " + char_id);
            this.refcharacter = null;
            return;
        }

        this.refcharacter = CSingletonMonobehaviour<CGameReferences>.Instance.characters[char_id];

        statistics = new MarbleGameServer.BattlePlay.BattleStatistics();
    }

    public void set_uislot_index(byte index)
    {
        this.ui_slot_index = index;
    }

    public void set_index(byte player_index)
    {
        this.player_index = player_index;
    }

    public void clear()
    {
        this.player_index = 0;

        reset_battle_info();
    }

    /// <summary>
    /// money_manager stays null until set_strongbox, hence the null check. Clearing
    /// animation_effects lets start_animation_effect start each type again.
    /// </summary>
    public void reset_battle_info()
    {
        this.card_manager.clear();

        gameObject.GetComponent<CPlayerMover>().reset();

        this.battle_state = PLAYER_BATTLE_STATE.NONE;

        if (null != this.money_manager)
        {
            money_manager.clear();
        }

        animation_effects.Clear();
    }

    public void set_slottype(PLAYER_SLOT_STATE type)
    {
        this.slot_type = type;
    }

    public void set_dice(MarbleGameServer.ReferenceData.RefDice dice)
    {
        this.refdice = dice;
    }

    public void set_petobj(GameObject obj)
    {
        this.pet_obj = obj;
    }

    /// <summary>
    /// Components are added here, so card_manager and transparent exist before any reset or
    /// transparency call.
    /// </summary>
    void Awake()
    {
        this.gameObject.AddComponent<CPlayerEffectManager>();

        this.card_manager = this.gameObject.AddComponent<CPlayerCardManager>();

        this.available_animations_types = new List<ANIMATION_TYPE>();

        this.skinned_renderer = this.gameObject.GetComponentInChildren<SkinnedMeshRenderer>();

        transparent = this.gameObject.AddComponent<CPlayerTransparent>();

        animation_effects = new Dictionary<ANIMATION_TYPE, CEffect>();
    }

    /// <summary>
    /// Opens every animation type before playing IDLE, because play_animation ignores types not in
    /// the whitelist.
    /// </summary>
    void Start()
    {
        this.unlock_available_animations();

        this.play_animation(ANIMATION_TYPE.IDLE);
    }

    /// <summary>
    /// Loads every animation resource for the character from its asset bundle in
    /// CResourceLoader.CharResources. Clip assets are added directly, and other assets go through
    /// CHelper.apply_animation. Missing assets are logged and skipped.
    /// </summary>
    public void load_animations()
    {
        UnityEngine.Object obj = null;

        var animations_for_refchar = CSingletonMonobehaviour<CGameReferences>.Instance.player_animations[this.refcharacter.id];
        var resources = animations_for_refchar.Resources;

        foreach (var anim_data in resources)
        {
            AssetBundle bundle = CResourceLoader.get_loader().CharResources[this.refcharacter.id];


            obj = bundle.Load(anim_data.Value.resource);

            if( null == obj)
            {
                Debug.Log(string.Format("[ANIMATION NOT FOUND] {0}", this.name));
                continue;
            }

            if (obj as AnimationClip)
            {
                CHelper.apply_animation_from_clip_object(this.gameObject, obj, anim_data.Value.wrapmode);
            }
            else
            {
                CHelper.apply_animation(this.gameObject, obj, anim_data.Value.wrapmode);
            }
        }
    }

    /// <summary>
    /// Returns silently if the type is not whitelisted or has no data for this character. The sound
    /// and effect are still started when the clip name is empty or the clip was never loaded.
    /// </summary>
    public void play_animation(ANIMATION_TYPE type, bool fade)
    {
        if (false == available_animations_types.Contains(type))
        {
            return;
        }

        var animations_for_refchar = CSingletonMonobehaviour<CGameReferences>.Instance.player_animations[this.refcharacter.id];
        var resources = animations_for_refchar.Resources;

        if (false == resources.ContainsKey(type))
        {
            return ;
        }

        var data = resources[type];
        

        // Stops the sound of every animation type defined for the character, so only the new
        // animation's sound keeps playing.
        foreach (ANIMATION_TYPE _type in System.Enum.GetValues(typeof(ANIMATION_TYPE)))
        {
            if (false == resources.ContainsKey(_type))
            {
                continue;
            }

            CSoundUtility.stop(resources[_type].sound_id);
        }


        CSoundUtility.play(data.sound_id);
        

        // start_animation_effect returns early if an effect for this type is already tracked.
        if( data.effect_id.Length > 0 )
        {
            start_animation_effect(type);
        }
        
        string clip_name = data.resource;
        if (clip_name.Length <= 0)
        {
            return;
        }

        // GetClip gives null for clips not added by load_animations, and a null UnityEngine.Object
        // counts as false here.
        if (base.animation.GetClip(clip_name))
        {
            base.animation[clip_name].speed = data.speed;
            // CrossFade blends from the current clip, while Play switches to it at once.
            if (fade)
            {
                base.animation.CrossFade(clip_name);
            }
            else
            {
                base.animation.Play(clip_name);
            }
        }
    }

    public void play_animation(ANIMATION_TYPE type)
    {
        this.play_animation(type, false);
    }
    

    /// <summary>
    /// Returns 0 when the type has no data or its clip is not loaded. AnimationClip.length is in
    /// seconds and does not account for data.speed.
    /// </summary>
    public float get_animation_length(ANIMATION_TYPE type)
    {
        var animations_for_refchar = CSingletonMonobehaviour<CGameReferences>.Instance.player_animations[this.refcharacter.id];
        var resources = animations_for_refchar.Resources;

        if (false == resources.ContainsKey(type))
        {
            return 0;
        }

        var data = resources[type];

        string clip_name = data.resource;

        AnimationClip clip = this.animation.GetClip(clip_name);
        if (null != clip)
        {
            return clip.length;
        }

        return 0;
    }

    /// <summary>
    /// Values are popped in a fixed order, which must match the packet: money, nickname, profile
    /// URL, win count, account game money, social user id, flag index. money_manager must already
    /// be set by set_strongbox and statistics by initialize.
    /// </summary>
    public void set_playerinfo(CPacketParser parser)
    {
        var money = parser.pop_as<long>();
        this.money_manager.update_money(money);

        this.nickname =  parser.pop_as<string>();
        this.profile_image_url = parser.pop_as<string>();
        int win_count = parser.pop_as<int>();
        this.statistics.overwrite_wincount(win_count);
        this.account_gamemoney = parser.pop_as<long>();
        this.social_user_id = parser.pop_as<string>();
        this.national_flag_idx = (short)parser.pop();
    }

    public CStrongBox get_moneymanager()
    {
        return this.money_manager;
    }

    /// <summary>
    /// The box is cleared as soon as it is assigned, so the player starts with no money from an
    /// earlier round.
    /// </summary>
    public void set_strongbox(CStrongBox box, byte index, byte alliance_index)
    {
        this.strongbox_index = index;
        this.money_manager = box;
        this.money_manager.clear();
        this.alliance_index = alliance_index;
    }

    public void set_creditcard_instance(MarbleGameServer.BattlePlay.CreditCard.CCreditCard creditcard)
    {
        this.creditcard = creditcard;
    }


    /// <summary>
    /// 특정 상황에 허용된 액션 목록을 표기한다,
    /// </summary>
    public void lock_available_animations(params ANIMATION_TYPE[] types)
    {
        this.available_animations_types.Clear();

        foreach(ANIMATION_TYPE type in types)
        {
            this.available_animations_types.Add(type);  
        }
    }

    /// <summary>
    /// 허용할 수 있는 애니메이션을 정한다.
    /// </summary>
    public void unlock_available_animations()
    {
        this.available_animations_types.Clear();

        foreach (ANIMATION_TYPE type in Enum.GetValues(typeof(ANIMATION_TYPE)))
        {
            this.available_animations_types.Add(type);            
        }
    }

    public void change_face(FACE_TYPE type)
    {
        var playerface = gameObject.GetComponent<CPlayerFace>();
        if(null == playerface)
        {
            return;
        }

        // Shows the face for two seconds, then returns to normal. A second call within those two
        // seconds is reset to normal when the first call's timer ends.
        StartCoroutine(run_face_effect(playerface, type));
    }


    public void change_face_immediately(FACE_TYPE type)
    {
        var playerface = gameObject.GetComponent<CPlayerFace>();

        if (null == playerface)
        {
            return;
        }

        playerface.change_face(type);
    }

    IEnumerator run_face_effect(CPlayerFace playerface, FACE_TYPE type)
    {
        playerface.change_face(type);

        yield return new WaitForSeconds(2f);

        playerface.change_face(FACE_TYPE.normal);
        yield break;
    }

    /// <summary>
    /// Enables or disables the renderer. When showing, it turns the GameObject off and on again,
    /// which re-runs its components' OnDisable and OnEnable. It also hides the shadow at
    /// SHADOW_BENEATHOF_FEET01 plus player_index and the pet, so set_petobj must have been called
    /// first.
    /// </summary>
    public void set_visible(bool flag)
    {
        skinned_renderer.enabled = flag;

        if (flag == true)
        {
            this.gameObject.SetActive(false);
            this.gameObject.SetActive(true);
            CResourceLoader.get_loader().GameResources[RESOURCE_TYPE.SHADOW_BENEATHOF_FEET01 + this.player_index].SetActive(false);
            this.pet_obj.SetActive(false);
        }
        
    }

    public void insolvency()
    {
        this.battle_state = PLAYER_BATTLE_STATE.INSOLVENCY;
    }

    public bool is_insolvency()
    {
        return this.battle_state == PLAYER_BATTLE_STATE.INSOLVENCY;
    }


    /// <summary>
    /// At most one running effect per animation type, which stop_animation_effect stops and
    /// removes.
    /// </summary>
    Dictionary<ANIMATION_TYPE, CEffect> animation_effects;


    public void start_animation_effect(ANIMATION_TYPE type)
    {
        if (animation_effects.ContainsKey(type))
        {
            return;
        }

        Dictionary<ANIMATION_TYPE, CAnimationData> resources = CSingletonMonobehaviour<CGameReferences>.Instance.player_animations[this.refcharacter.id].Resources;
        if (false == resources.ContainsKey(type))
        {
            return;
        }

        CAnimationData data = resources[type];                
        // The effect is placed at the player's position when it starts.
        CEffect effect = CSingletonMonobehaviour<CEffectManager>.Instance.play(data.effect_id,
                                                                   this.gameObject.transform.position);

        animation_effects.Add(type, effect);
    }


    public void stop_animation_effect(ANIMATION_TYPE type)
    {
        if (false == animation_effects.ContainsKey(type))
        {
            return;
        }

        CSingletonMonobehaviour<CEffectManager>.Instance.stop(animation_effects[type]);
        animation_effects.Remove(type);
    }


    public void set_player_character(MarbleGameServer.Character.CCharacter character)
    {
        this.character = character;
    }


    public void set_player_dice(CUserDice dice)
    {
        this.dice = dice;
    }


    public MarbleGameServer.Character.CCharacter character { get; private set; }

    /// <summary>
    /// Relies on the skinned renderer found in Awake and on refcharacter from initialize.
    /// </summary>
    public void initialize_transparent( AssetBundle bundle,bool has_face)
    {
        transparent.initialize(skinned_renderer, bundle, refcharacter.resource, has_face);
    }

    public void set_transparent(bool trans)
    {
        transparent.set_transparent(trans);
    }

    /// <summary>
    /// Looks in the bundle for an asset named after the character resource with the "_fc001"
    /// suffix.
    /// </summary>
    public bool has_face_material(AssetBundle bundle)
    {
        return bundle.Contains(string.Format("{0}_fc001", RefChar.resource));
    }

    CPlayerTransparent transparent;


    /// <summary>
    /// Set by set_petobj and hidden by set_visible(true).
    /// </summary>
    GameObject pet_obj;
}
