/*
 * Loads each referenced effect prefab into a pool of four instances keyed by effect id, then
 * plays, times and returns those instances. play takes an instance from its pool and starts a
 * coroutine that positions it and plays its sound. For one-time effects, that coroutine returns
 * the instance after its duration, while stop and clear return instances early.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MarbleGameServer;

public class CEffectManager : CSingletonMonobehaviour<CEffectManager> {

	Dictionary<string, CEffectPack> effects;
	readonly string PATH = "Export/effect/";

	public void load()
	{
		effects = new Dictionary<string, CEffectPack>();

		CSingletonMonobehaviour<CGameReferences>.Instance.each_effects(delegate(RefEffect data){
			string path = string.Format("{0}{1}", PATH, data.resource);
			Object resource_obj = Resources.Load(path);
			// An effect whose resource is missing gets no pack, so a later play or stop with its
			// id throws KeyNotFoundException.
			if (resource_obj == null)
			{
				Debug.Log (string.Format("failed to load. {0}", path));
				return;
			}
				
			effects.Add(data.id, new CEffectPack(4, data, resource_obj));
		});
	}

	public void clear()
	{
		foreach (var effect in effects)
		{
			effect.Value.clear();
		}
	}

	public CEffect play(string id, Vector3 pos)
	{
		CEffect obj = effects[id].play();
		StartCoroutine(_play(id, obj, pos));

		return obj;
	}

	IEnumerator _play(string id, CEffect obj, Vector3 pos)
	{
		obj.transform.localPosition = pos;

		CSoundUtility.play(obj.ref_effect.sound_id);

		yield return new WaitForSeconds(obj.ref_effect.duration);

		// not when it was stopped before its time (stop, clear): it is back in the pool
		if (obj.ref_effect.type == EFFECT_TYPE.ONE_TIME && obj.gameObject.activeSelf)
			effects[id].stop(obj);
	}

	public void stop(CEffect obj)
	{
		effects[obj.ref_effect.id].stop(obj);
	}
}
