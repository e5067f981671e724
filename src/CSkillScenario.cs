/*
 * Plays skill visuals on the board. load_resources turns every skill resource record into a
 * CSkillEffect, and coroutines look these up by skill, phase and resource type to run timed
 * effects alongside player animations. A moving skill runs BEGIN effects first. It then runs MOVE
 * effects driven by the shared keep_playing_effect_dirty flag until the mover's completion
 * callback clears it. END effects follow before the landing block is reported to the board
 * manager. Building-change and uppercut skills call CPlaydataDispatcher.unlock once their visuals
 * finish. clear_skill_moving_stuff aborts a move by stopping this component's coroutines and
 * hiding all three phases.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using MarbleGameServer.ReferenceData;

public class CSkillScenario : MonoBehaviour {
	/// <summary>
	/// Holds one CSkillEffect per reference record; find_matched only filters this list, and hiding
	/// an effect never removes its entry.
	/// </summary>
	private List<CSkillEffect> loaded_effects;
	/// <summary>
	/// While true, MOVE-phase effect loops keep running; the move-finished callback sets it false
	/// to end them.
	/// </summary>
	private bool keep_playing_effect_dirty;

	/// <summary>
	/// Victim count and finished count for the current uppercut; on_finished_uppercut compares the
	/// two.
	/// </summary>
	private short uppercut_max_count;
	private short uppercut_finished_count;

	void Awake()
	{
		loaded_effects = new List<CSkillEffect>();
		keep_playing_effect_dirty = true;
	}

	public void load_resources()
	{
		foreach (KeyValuePair<short, List<RefSkillResource>> pair in CSingletonMonobehaviour<CGameReferences>.Instance.ref_skillresources)
		{
			pair.Value.ForEach((obj)=>
			{
				loaded_effects.Add(new CSkillEffect(obj));
			});
		}
	}

	public void clear_all_effects()
	{
		loaded_effects.ForEach((obj)=>
		{
			obj.hide();
		});
	}

	public List<CSkillEffect> find_matched(short skill_id, PHASE phase, RES_TYPE restype)
	{
		// Returns a new list on each call; the result is empty when no record matches.
		return loaded_effects.FindAll((obj)=>
		{
			return obj.ref_skillres.fk_skill_id == skill_id && obj.ref_skillres.phase == phase && obj.ref_skillres.res_type == restype;
		});
	}

	IEnumerator run_effect(List<CSkillEffect> effects, Vector3 pos, Quaternion quat, float duration)
	{
		effects.ForEach((obj)=>
		{
			obj.run_effect(pos, quat, false, 0,0);
		});
		yield return new WaitForSeconds(duration);

		// After the wait only Throw effects are hidden; other action types stay visible until
		// something else hides them.
		effects.ForEach((obj)=>
		{
			if (obj.ref_skillres.action_type == ACTION_TYPE.Throw) obj.hide();
		});
	}

	IEnumerator run_effect_continuously(CSkillEffect effect, Transform player_tr)
	{
		switch (effect.ref_skillres.action_type)
		{
			// Stamp re-spawns the effect at the player's current pose every inst_gap seconds while
			// the flag holds.
			case ACTION_TYPE.Stamp:
				while (keep_playing_effect_dirty)
				{
					effect.run_effect(player_tr.position, player_tr.rotation, false, 0,0);
					yield return new WaitForSeconds(effect.ref_skillres.inst_gap);
				}
			break;
			// Follow attaches once, checks the flag each frame and hides the effect when the move
			// ends.
			case ACTION_TYPE.Follow:
				effect.follow_to(player_tr);
				while (keep_playing_effect_dirty)
				{
					yield return 0;
				}
				effect.hide();
			break;
		}

		yield return 0;
	}

	public IEnumerator run_skill_effect(short skill_id, PHASE phase, Vector3 pos, Quaternion quat, bool multiply_quaternion, byte player_index, byte alliance_index)
	{
		List<CSkillEffect> targets = find_matched(skill_id, phase, RES_TYPE.Effect);
		targets.ForEach((obj)=>
		{
			obj.run_effect(pos, quat, multiply_quaternion, player_index, alliance_index);
		});

		// The wait length comes from the first match, so at least one Effect resource must exist
		// for this skill and phase.
		float duration = targets[0].ref_skillres.duration;
		yield return new WaitForSeconds(duration);

		targets.ForEach((obj)=>
		{
			if (obj.ref_skillres.action_type == ACTION_TYPE.Throw) obj.hide();
		});
	}

	public IEnumerator run_skill_moving(short skill_id, byte player_index, byte forward, short target)
	{
		CPlayer player = CSingleton<CPlayerManager>.Instance.get_player(player_index);
		// Restricts the player to the three skill animations until skill_move_finished or
		// clear_skill_moving_stuff unlocks them.
		player.lock_available_animations(new ANIMATION_TYPE[] { ANIMATION_TYPE.SKILL_BEGIN, ANIMATION_TYPE.SKILL_MOVE, ANIMATION_TYPE.SKILL_END });
		player.play_animation(ANIMATION_TYPE.SKILL_BEGIN);
		float duration = player.get_animation_length(ANIMATION_TYPE.SKILL_BEGIN);
		Vector3 pos = player.transform.position;
		Quaternion quat = player.transform.rotation;
		List<CSkillEffect> targets = find_matched(skill_id, PHASE.BEGIN, RES_TYPE.Effect);
		yield return StartCoroutine(run_effect(targets, pos, quat, duration));
		// Set true before the MOVE loops start so they run, because a previous move leaves it
		// false.
		keep_playing_effect_dirty = true;

		Transform tr = player.transform;
		List<CSkillEffect> ef_move_targets = find_matched(skill_id, PHASE.MOVE, RES_TYPE.Effect);
		ef_move_targets.ForEach((obj)=>
		{
			StartCoroutine(run_effect_continuously(obj, tr));
		});

		player.play_animation(ANIMATION_TYPE.SKILL_MOVE);
		CSingletonMonobehaviour<CGameBoardManager>.Instance.move_begin_camera_action(player.transform, player_index);
		// The first callback clears the flag, which ends the MOVE loops, and starts the END phase;
		// the second refreshes the mover's money display and shows a happy face.
		player.GetComponent<CPlayerMover>().move(false, forward, player_index, target,
			()=>
			{
				keep_playing_effect_dirty = false;
				StartCoroutine(skill_move_finished(skill_id, player_index, target));
			},
			()=>
			{
				CSingletonMonobehaviour<CGameBoardManager>.Instance.get_playui().on_update_playermoneyinfo(player_index);
				player.change_face(FACE_TYPE.happy);
				CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.show_playerface_ui(player, FEELING.HAPPY);
			});
	}

	public void clear_skill_moving_stuff(short skill_id, byte player_index)
	{
		// Stops every coroutine started on this component, such as MOVE loops and a pending
		// skill_move_finished, before resetting visuals.
		StopAllCoroutines();

		CPlayer player = CSingleton<CPlayerManager>.Instance.get_player(player_index);
		player.unlock_available_animations();

		List<CSkillEffect> ef_begin_targets = find_matched(skill_id, PHASE.BEGIN, RES_TYPE.Effect);
		ef_begin_targets.ForEach((obj)=>
		{
			obj.hide();
		});

		List<CSkillEffect> ef_move_targets = find_matched(skill_id, PHASE.MOVE, RES_TYPE.Effect);
		ef_move_targets.ForEach((obj)=>
		{
			obj.hide();
		});

		List<CSkillEffect> ef_end_targets = find_matched(skill_id, PHASE.END, RES_TYPE.Effect);
		ef_end_targets.ForEach((obj)=>
		{
			obj.hide();
		});

		player.play_animation(ANIMATION_TYPE.IDLE);
	}

	IEnumerator skill_move_finished(short skill_id, byte player_index, short target_pos)
	{
		CPlayer player = CSingleton<CPlayerManager>.Instance.get_player(player_index);
		player.play_animation(ANIMATION_TYPE.SKILL_END);
		float duration = player.get_animation_length(ANIMATION_TYPE.SKILL_END);
		Vector3 pos = player.transform.position;
		Quaternion quat = player.transform.rotation;
		List<CSkillEffect> targets = find_matched(skill_id, PHASE.END, RES_TYPE.Effect);
		yield return StartCoroutine(run_effect(targets, pos, quat, duration));

		player.unlock_available_animations();
		// BEGIN and MOVE effects are hidden here; END effects only get run_effect's hiding of
		// Throw effects.
		List<CSkillEffect> ef_begin_targets = find_matched(skill_id, PHASE.BEGIN, RES_TYPE.Effect);
		ef_begin_targets.ForEach((obj)=>
		{
			obj.hide();
		});

		List<CSkillEffect> ef_move_targets = find_matched(skill_id, PHASE.MOVE, RES_TYPE.Effect);
		ef_move_targets.ForEach((obj)=>
		{
			obj.hide();
		});

		player.play_animation(ANIMATION_TYPE.IDLE);
		// Reports the landing block to the board manager once the END phase has played.
		CSingletonMonobehaviour<CGameBoardManager>.Instance.finish_moving(player_index, target_pos);

		yield return 0;
	}

	public IEnumerator run_skill_change_building(short skill_id, PHASE phase, List<short> block_numbers)
	{
		CSingletonMonobehaviour<CCameraUtil>.Instance.change_to_topview();
		List<CSkillEffect> effects = find_matched(skill_id, phase, RES_TYPE.Effect);
		// Each effect runs once per block at that tile, turned by the block's angle about the
		// vertical axis; multiply_quaternion is true here.
		block_numbers.ForEach((number)=>
		{
			Transform tr = CSingletonMonobehaviour<CGameBoardManager>.Instance.get_tile(LOAD_TYPE.main, number).transform;
			float angle = CGameBoardManager.get_block_angle(number);
			effects.ForEach((obj)=>
			{
				Quaternion q = Quaternion.AngleAxis(angle, Vector3.up);
				obj.run_effect(tr.position, q, true, 0,0);
			});
		});

		float duration = effects[0].ref_skillres.duration;
		yield return new WaitForSeconds(duration);

		// The dispatcher is unlocked after the effect duration, 0.2 s before the Throw effects are
		// hidden.
		CSingleton<CPlaydataDispatcher>.Instance.unlock();

		yield return new WaitForSeconds(0.2f);

		effects.ForEach((obj)=>
		{
			if (obj.ref_skillres.action_type == ACTION_TYPE.Throw) obj.hide();
		});
	}

	public IEnumerator run_skill_uppercut(RefSkill refskill, PHASE phase, Dictionary<CPlayer, short> cities_to_fall, CPlayer owner)
	{
		owner.play_animation(ANIMATION_TYPE.SKILL_BEGIN);
		float duration = owner.get_animation_length(ANIMATION_TYPE.SKILL_BEGIN);

		CPlayer one_victim = null;
		// cities_to_fall must be non-empty, because the first entry's player is the one the owner
		// turns to face.
		foreach (KeyValuePair<CPlayer, short> kvp in cities_to_fall)
		{
			one_victim = kvp.Key;
			break;
		}

		Vector3 victim_pos = one_victim.transform.position;
		// Flattens the target height so LookAt turns the owner only around the vertical axis.
		victim_pos.y = owner.transform.position.y;
		owner.transform.LookAt(victim_pos);

		StartCoroutine(run_skill_effect(refskill.id, phase, owner.transform.position, owner.transform.rotation, false, 0,0));
		// After the per-type delay from flyingskill_times the victims start flying; TYPHOON also
		// switches to top view at that moment.
		StartCoroutine(CHelper.waiting_and(CSingleton<HardcodingDatas>.Instance.flyingskill_times[refskill.type],(delegate()
		{
			if (refskill.type == SKILL_TYPE.TYPHOON) CSingletonMonobehaviour<CCameraUtil>.Instance.change_to_topview();
			StartCoroutine(run_skill_uppercut_flying(owner, refskill.type, cities_to_fall));
		})));

		// Runs in parallel with the flying coroutine: the owner returns to idle after its own
		// SKILL_BEGIN clip, whatever the victims are doing.
		yield return new WaitForSeconds(duration);
		CSingletonMonobehaviour<CCameraUtil>.Instance.change_to_topview();
		owner.play_animation(ANIMATION_TYPE.IDLE);
		owner.GetComponent<CPlayerMover>().lookat_to_camera();
	}

	IEnumerator run_skill_uppercut_flying(CPlayer owner, SKILL_TYPE skill_type, Dictionary<CPlayer, short> cities_to_fall)
	{
		float duration = 0f;
		foreach (KeyValuePair<CPlayer, short> kvp in cities_to_fall)
		{
			CPlayer victim = kvp.Key;
			victim.unlock_available_animations();
			ANIMATION_TYPE ani_type = CSingleton<HardcodingDatas>.Instance.flyingskill_motions[skill_type];
			victim.play_animation(ani_type);
			// Overwritten on each pass, so the wait uses the last victim's clip length.
			duration = victim.get_animation_length(ani_type);
			victim.lock_available_animations(new ANIMATION_TYPE[] { ANIMATION_TYPE.SKILL_HIT_STUN, ANIMATION_TYPE.TORNADO_FALL});
		}

		yield return new WaitForSeconds(duration);

		// The counters are reset before any mover starts. For example, with three victims the
		// third completion callback triggers the finish.
		uppercut_max_count = (short)cities_to_fall.Count;
		uppercut_finished_count = 0;
		foreach (KeyValuePair<CPlayer, short> kvp in cities_to_fall)
		{
			CPlayer victim = kvp.Key;
			GameObject target = CSingletonMonobehaviour<CGameBoardManager>.Instance.get_tile(LOAD_TYPE.main, kvp.Value);
			CPlayerMover mover = victim.GetComponent<CPlayerMover>();
			mover.add_path(target);
			mover.move_by_uppercut(skill_type, kvp.Value,(delegate()
			{
				CSingletonMonobehaviour<CUIEventManager>.Instance.show_ui_event(UI_EVENT_TYPE.SKIP_ROLL_DICE, 0);
				on_finished_uppercut();
			}));
		}
	}

	void on_finished_uppercut()
	{
		uppercut_finished_count++;
		// Only the last victim to arrive goes on; after a one-second delay the dispatcher is
		// unlocked and the finish is sent.
		if (uppercut_finished_count < uppercut_max_count) return;

		StartCoroutine(CHelper.waiting_and(1f,(delegate()
		{
			CSingleton<CPlaydataDispatcher>.Instance.unlock();
			CSingletonMonobehaviour<CGameBoardManager>.Instance.send_finish_behaviour();
		})));
	}
}
