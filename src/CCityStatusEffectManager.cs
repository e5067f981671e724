/*
 * Pools status-type effect objects for city tiles: a short-lived fire effect and persistent
 * docking objects. initialize builds the pools from the city status effect reference table, and
 * Awake must run before it because Awake creates the dictionaries. play_effect shows the fire
 * effect for 1.5 seconds, returns it to its pool and then calls docking. docking takes a docking
 * object, places it and turns it to the tile's block angle, then records it as used so clear can
 * return every docked object to its pool.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;

public class CCityStatusEffectManager : MonoBehaviour 
{
	/// <summary>
	/// A type has a pool only when its reference row names a resource, so callers check ContainsKey
	/// before popping.
	/// </summary>
	private Dictionary<STATUS_TYPE, CObjectPoolManager<GameObject>> fire_effects;
	private Dictionary<STATUS_TYPE, CObjectPoolManager<GameObject>> docking_effects;
	/// <summary>
	/// Objects currently taken from the pools; clear walks used_docking_effects to hand docking
	/// objects back.
	/// </summary>
	private Dictionary<STATUS_TYPE, List<GameObject>> used_fire_effects;
	private Dictionary<STATUS_TYPE, List<GameObject>> used_docking_effects;
	/// <summary>
	/// The rotation the docking prefab had when it was instantiated; the block angle is applied on
	/// top of it.
	/// </summary>
	private Dictionary<STATUS_TYPE, Quaternion> original_dockingobj_rotations;

	public CCityStatusEffectManager ()
	{
	}
	
	void Awake ()
	{
		this.fire_effects = new Dictionary<STATUS_TYPE, CObjectPoolManager<GameObject>> ();
		this.docking_effects = new Dictionary<STATUS_TYPE, CObjectPoolManager<GameObject>> ();
		this.original_dockingobj_rotations = new Dictionary<STATUS_TYPE, Quaternion> ();
		this.used_fire_effects = new Dictionary<STATUS_TYPE, List<GameObject>> ();
		this.used_docking_effects = new Dictionary<STATUS_TYPE, List<GameObject>> ();
	}

	public void initialize()
	{		
		foreach (KeyValuePair<STATUS_TYPE, RefCityStatusEffect> kvp in CSingletonMonobehaviour<CGameReferences>.Instance.ref_citystatus_effects)
		{
			if (kvp.Value.effect_res.Length > 0)
			{
				// Dictionary.Add throws on a key already present, so initialize can run only once
				// per instance.
				this.fire_effects.Add (kvp.Value.type, new CObjectPoolManager<GameObject> ());
				this.fire_effects [kvp.Value.type].allocate (1, delegate() {
					GameObject obj = (GameObject)Instantiate (Resources.Load (string.Format ("Export/{0}", kvp.Value.effect_res)));
					obj.SetActive (false);
					return obj;
				});
			}

			// quat is captured by the factory delegate and overwritten with each instantiated
			// object's rotation; the value stored below is whatever it holds once allocate
			// returns.
			Quaternion quat = Quaternion.identity;
			if (kvp.Value.docking_res.Length > 0)
			{
				this.docking_effects.Add (kvp.Value.type, new CObjectPoolManager<GameObject> ());
				
				this.docking_effects [kvp.Value.type].allocate (8, delegate() {
					GameObject obj = (GameObject)Instantiate (Resources.Load (string.Format ("Export/{0}", kvp.Value.docking_res)));
					obj.SetActive (false);
					// Wrap mode Once and no autoplay stop the animation from starting when the
					// object is activated and leave it on its last frame; docking then either
					// plays it or jumps to its end.
					if (kvp.Value.animation_name.Length > 0)
					{
						Animation ani = obj.GetComponent<Animation> ();
						AnimationState state = ani [kvp.Value.animation_name];
						state.wrapMode = WrapMode.Once;
						ani.playAutomatically = false;
						ani.clip.wrapMode = WrapMode.Once;
					}

					quat = obj.transform.rotation;

					return obj;
				});
				
				this.original_dockingobj_rotations.Add (kvp.Value.type, quat);
			}

			used_fire_effects.Add (kvp.Key, new List<GameObject> ());
			used_docking_effects.Add (kvp.Key, new List<GameObject> ());

		}
	}

	public void clear ()
	{
		// Only docking objects are returned here; play_effect pushes its fire effects back itself.
		foreach (KeyValuePair<STATUS_TYPE, CObjectPoolManager<GameObject>> kvp in this.docking_effects)
		{
			used_docking_effects [kvp.Key].ForEach (delegate(GameObject obj) {
				obj.SetActive (false);
				kvp.Value.push (obj);
				Debug.Log ("restore docking. " + kvp.Key);
			});
			
			used_docking_effects [kvp.Key].Clear ();
		}
	}

	public void docking (Vector3 position, STATUS_TYPE type, Int16 block_num, bool play_ani)
	{
		if (!this.docking_effects.ContainsKey (type))
		{
			return;
		}

		GameObject obj = this.docking_effects [type].pop ();
		Debug.Log("docking : " + type.ToString()  + ",  " + obj.name);
		obj.SetActive (true);

		if (!used_docking_effects.ContainsKey (type))
		{
			used_docking_effects.Add (type, new List<GameObject> ());
		}
	
        used_docking_effects [type].Add (obj);
		obj.transform.position = position;
		
		// The animation name comes from the reference row for this type, the same row initialize
		// used to set up the clip.
		string ani_name = CSingletonMonobehaviour<CGameReferences>.Instance.ref_citystatus_effects [type].animation_name;
		if (ani_name.Length > 0)
		{
			if (play_ani)
			{
				Animation ani = obj.GetComponent<Animation> ();
				ani.Play ();
			}
			else
			{
				Animation ani = obj.GetComponent<Animation> ();
				// Setting time to the clip length shows the finished pose without playing, when
				// play_ani is false.
				AnimationState state = ani [ani_name];
				state.time = state.length;
			}

		}

		// The object is turned about world up by the block angle on top of the prefab rotation;
		// for example, a block angle of 90 gives the prefab pose turned 90 degrees about Y.
		float angle = CGameBoardManager.get_block_angle(block_num);
		obj.transform.rotation = Quaternion.AngleAxis(angle, Vector3.up) * original_dockingobj_rotations[type];
	}

	public IEnumerator play_effect (Vector3 position, STATUS_TYPE type, Int16 block_num)
	{
		bool has_fire_effect = false;
		GameObject obj = null;
		if (fire_effects.ContainsKey (type))
		{
			obj = fire_effects [type].pop ();
			obj.SetActive (true);
			obj.transform.position = position;

			// Fire effects reuse the docking base rotation, so they are turned only for types that
			// also have a docking object.
			if (original_dockingobj_rotations.ContainsKey (type))
			{
				float angle = CGameBoardManager.get_block_angle (block_num);
				obj.transform.rotation = Quaternion.AngleAxis (angle, Vector3.up) * original_dockingobj_rotations [type];
			}

			has_fire_effect = true;
		}
		
		// The wait happens only when a fire effect was shown; otherwise docking runs in the same
		// frame.
		if (has_fire_effect)
		{
			yield return new WaitForSeconds(1.5f);
		}

		if (obj != null)
		{
			obj.SetActive (false);
			fire_effects [type].push (obj);
		}

		// docking runs after the fire effect is returned, with play_ani true, so the docking
		// animation plays from its start.
		docking (position, type, block_num, true);
	}
}
