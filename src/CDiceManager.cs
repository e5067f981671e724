/*
 * Loads and rolls the dice models. load_resources needs Awake to have run first. It instantiates
 * slot root objects for the four- and two-player layouts, loads seven roll animations per layout
 * in a shuffled order, and builds two textured dice per reference dice group. roll places a
 * group's dice under the slot root for the given strongbox and plays the next motion from the
 * shuffled queue; roll_for_minigame does the same at a fixed position. LateUpdate reapplies the
 * dice scale every frame.
 */
using BATTLE_STYLE = MarbleGameServer.Enums.SELECTABLES.BATTLE_STYLE;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

using MarbleGameServer;
using MarbleGameServer.ReferenceData;

public class CDiceManager : CSingletonMonobehaviour<CDiceManager>
{
	/// <summary>
	/// Scale forced on every die in LateUpdate and also applied to dice effects.
	/// </summary>
	private static Vector3 DICE_SCALE = new Vector3(0.8f, 0.8f, 0.8f);

    /// <summary>
    /// Two models per dice group id; roll picks them by index, so a roll can carry at most two dice
    /// numbers.
    /// </summary>
    private Dictionary<string, List<CDiceModel>> dice_models;
    /// <summary>
    /// Shuffled motion numbers 1 to 7. Each roll dequeues one and enqueues it again, so the motions
    /// cycle in the shuffled order.
    /// </summary>
    private Queue<int> motion_indexes;
    /// <summary>
    /// Slot root objects keyed by player count (4 or 2), one per player slot and indexed by slot
    /// position.
    /// </summary>
    private Dictionary<byte, List<GameObject>> root_each_slots;
    /// <summary>
    /// Roll animation name prefix for each player count; the motion number is appended as three
    /// digits.
    /// </summary>
    private Dictionary<byte, string> roll_motion_names;
    private Dictionary<BATTLE_STYLE, CDiceBeginPosition> dice_begin_positions;
    private readonly int MAX_DICE_MOTIONS = 7;
    private readonly int DICE_SIDE = 6;

	private void Awake()
	{
        dice_begin_positions = new Dictionary<BATTLE_STYLE, CDiceBeginPosition>();
        // One begin-position table per BATTLE_STYLE value, so whatever style the board reports has
        // an entry.
        foreach (BATTLE_STYLE battle_style in Enum.GetValues(typeof(BATTLE_STYLE)))
        {
            dice_begin_positions.Add(battle_style, new CDiceBeginPosition(battle_style));
        }
        
        root_each_slots = new Dictionary<byte, List<GameObject>>();
        dice_models = new Dictionary<string, List<CDiceModel>>();
        
        roll_motion_names = new Dictionary<byte, string>();
        roll_motion_names.Add(4, "dice_ani_Dummy");
        roll_motion_names.Add(2, "dice_ani_Dummy_mini");
	}

    public void load_resources()
    {
        Dictionary<byte, string> root_prefix_by_battle_style = new Dictionary<byte, string>();
        root_prefix_by_battle_style.Add(4, "prefabs/dice/dice_root_");
        root_prefix_by_battle_style.Add(2, "prefabs/dice/dice_root_mini_");
        foreach (var kvp in root_prefix_by_battle_style)
        {
		    byte player_count = kvp.Key;

            root_each_slots.Add(player_count, new List<GameObject>());
            for (int i = 0; i < CPlayerManager.MAX_PLAYER; i++)
            {
                // For example, i = 0 under count 4 loads prefabs/dice/dice_root_01.
                GameObject root = (GameObject)Instantiate(Resources.Load(string.Format("{0}{1:D2}", root_prefix_by_battle_style[player_count], (i + 1))));
                root_each_slots[player_count].Add(root);
            }
        }

        Dictionary<byte, string> motion_path = new Dictionary<byte, string>();
        motion_path.Add(4, "dice_motions");
        motion_path.Add(2, "dice_motions_mini");
        
        Dictionary<byte, List<UnityEngine.Object>> animation_objects = new Dictionary<byte, List<UnityEngine.Object>>();
        foreach (var kvp in motion_path)
        {
            byte player_count = kvp.Key;
            
            animation_objects.Add(player_count, new List<UnityEngine.Object>());

            // The queue is recreated on each pass, so only the one built on the final pass is
            // kept; both layouts use the same numbers 1 to 7.
            motion_indexes = new Queue<int>();

            var list = new List<int>();
            for (int i = 0; i < MAX_DICE_MOTIONS; i++)
            {
                list.Add(i + 1);
            }

            for (int i = 0; i < MAX_DICE_MOTIONS; i++)
            {
                string motion_name = string.Format("Export/{0}/{1}{2:D3}", motion_path[player_count], roll_motion_names[player_count], i + 1);
                UnityEngine.Object obj = Resources.Load(motion_name);
                animation_objects[player_count].Add(obj);
                
                // Drawing a random remaining number and removing it shuffles the list; for
                // example, from [1..7], idx 3 enqueues 4 and leaves six numbers.
                int idx = UnityEngine.Random.Range(0, list.Count);
                motion_indexes.Enqueue(list[idx]);
                list.RemoveAt(idx);
            }
        }

        foreach (var kvp in CSingletonMonobehaviour<CGameReferences>.Instance.ref_dices)
        {
            string dice_resname = kvp.Value.model_prefix;

            GameObject dice_parent = null;

            dice_models.Add(kvp.Key, new List<CDiceModel>());

            // Each of the two dice gets every loaded animation from both layouts, so motion names
            // for either player count can be played on it.
            for (int j = 0; j < 2; ++j)
            {
                dice_parent = (GameObject)Instantiate(Resources.Load(string.Format("Export/{0}", dice_resname)));
                dice_parent.name = string.Format("dice_{0}_{1}", dice_resname, j);

                foreach (var pair in animation_objects)
                {
                    animation_objects[pair.Key].ForEach (delegate(UnityEngine.Object animation_obj) {                        
						CHelper.apply_animation(dice_parent, animation_obj, WrapMode.Once);
					});                
                }
                
                dice_models[kvp.Key].Add(new CDiceModel(dice_parent));
            }
       
            for (int i = 0; i < DICE_SIDE; ++i)
            {
                // Side children are named after the model prefix plus a two-digit number, for
                // example prefix_01, and materials follow the same numbering.
                string side_name = string.Format("{0}_{1:D2}", dice_resname, i + 1);
                string material_path = string.Format("Materials/{0}{1:D2}", kvp.Value.material_prefix, i + 1);

                Material mat = (Material)Resources.Load(material_path);
                
                dice_models[kvp.Key].ForEach(delegate(CDiceModel dice)
                {
                    Transform tr = dice.Parent.transform.FindChild(side_name);
                    if (tr == null)
                    {
                        Debug.LogError(string.Format("Cannot find child side. {0}", side_name));
                    }

                    GameObject side_obj = tr.gameObject;
                    dice.add_side(side_obj, mat);

                    
                    // Dice stay inactive after loading; play_motion activates them.
                    dice.Parent.SetActive(false);
                });
            }
            
        }
    }

    public void roll(byte strongbox_index, string dice_group_id, List<Int16> dice_numbers)
    {
        hide_all();

        // The slot comes from the board's battle style, while the root list and motion names are
        // chosen by player count.
        byte slot_position = dice_begin_positions[CSingletonMonobehaviour<CGameBoardManager>.Instance.BattleStyle].get_slot_position(strongbox_index);

        for (int i = 0; i < dice_numbers.Count; ++i)
        {
            CDiceModel dice = dice_models[dice_group_id][i];
            dice.change_position(root_each_slots[CSingletonMonobehaviour<CGameBoardManager>.Instance.battle_grade.player_count][slot_position]);
            // A die with a number of zero or less stays placed but hidden, since hide_all
            // deactivated it and only play_motion activates it.
            if (dice_numbers[i] > 0)
            {
                dice.change_number(dice_numbers[i]);
                
                int idx = motion_indexes.Dequeue();
                string ani_name = string.Format("{0}{1:D3}", roll_motion_names[CSingletonMonobehaviour<CGameBoardManager>.Instance.battle_grade.player_count], idx);
                dice.play_motion(ani_name);
                motion_indexes.Enqueue(idx);
                
                RefDice refdice = CSingletonMonobehaviour<CGameReferences>.Instance.ref_dices [dice_group_id];
                // Effects are configured per animation name, so each motion can fire its own
                // effects.
                if (refdice.refdice_effects.ContainsKey (ani_name))
                {
                    List <RefDiceEffect> list = refdice.refdice_effects [ani_name];
                    foreach (RefDiceEffect refeffect in list) {
                        play_dice_effect (refeffect, dice.Parent);
                    }
                }
            }
        }
    }

    private void play_dice_effect(RefDiceEffect refeffect, GameObject dice_parent)
    {
        // Each effect waits its fire_time_sec, then plays at the die's position dropped to y = 0
        // and is scaled like the dice.
        StartCoroutine (CHelper.waiting_and (refeffect.fire_time_sec, delegate {
			Vector3 position = dice_parent.transform.position;
			position.y = 0.0f;

			CEffect effect = CSingletonMonobehaviour<CEffectManager>.Instance.play (refeffect.effect_id, position);
			effect.transform.localScale = DICE_SCALE;
		}));
    }

    /// <summary>
    /// Places dice at the lucky game position resource and plays a motion for every number; the
    /// motion names still follow the board's player count.
    /// </summary>
    public void roll_for_minigame(byte strongbox_index, string dice_group_id, List<Int16> dice_numbers)
    {
        foreach (var kvp in dice_models)
        {
            kvp.Value.ForEach (delegate(CDiceModel obj) {
				obj.Parent.SetActive (false);
			});
        }

        for (int i = 0; i < dice_numbers.Count; ++i)
        {
            CDiceModel dice = dice_models [dice_group_id] [i];
            dice.change_position (CResourceLoader.get_loader().GameResources[RESOURCE_TYPE.LUCKYGAME_DICE_POSITION]);
            dice.change_number (dice_numbers[i]);
            
            int idx = motion_indexes.Dequeue();
            string ani_name = string.Format("{0}{1:D3}", roll_motion_names[CSingletonMonobehaviour<CGameBoardManager>.Instance.battle_grade.player_count], idx);
            dice.play_motion(ani_name);
            motion_indexes.Enqueue(idx);
        }
    }

	void LateUpdate()
	{
		// Runs after Unity's animation update each frame, so any scale set by the clips is
		// overridden.
		foreach (var kvp in dice_models)
		{
			kvp.Value.ForEach (delegate(CDiceModel obj) {
				obj.Parent.transform.localScale = DICE_SCALE;
			});   
		}
	}

    public void hide_all()
    {
        foreach (var kvp in dice_models)
        {
            kvp.Value.ForEach (delegate(CDiceModel obj) {
				obj.Parent.SetActive (false);
			});   
        }
    }
}
