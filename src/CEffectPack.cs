/*
 * Wraps an object pool of instances of one effect prefab, along with a list of the instances in
 * use, so that clear can return every active instance at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class CEffectPack
{
	CObjectPoolManager<CEffect> effects;
	List<CEffect> used_effects;

	public CEffectPack(short count, MarbleGameServer.RefEffect refeffect, Object resource_obj )
	{
		effects = new CObjectPoolManager<CEffect>();

		effects.allocate(count, delegate(){
			var obj = Object.Instantiate(resource_obj) as GameObject;

			obj.name = refeffect.id;
			obj.SetActive(false);
					
			var script = obj.AddComponent<CEffect>();
			script.set_effectdata(refeffect);

			return script;
		});

		used_effects = new List<CEffect>();
	}

	public CEffect play()
	{
		CEffect effect = effects.pop();
		effect.gameObject.SetActive(true);
		used_effects.Add(effect);

		return effect;
	}

	public void stop(CEffect obj)
	{
		__remove(obj);
		used_effects.Remove (obj);
	}

	void __remove(CEffect obj)
	{
		// The instance is detached so that, once back in the pool, it no longer follows or gets
		// destroyed with the object it was parented to while playing.
		obj.gameObject.transform.parent = null;
		obj.gameObject.SetActive(false);
		effects.push(obj);
	}

	public void clear()
	{
		used_effects.ForEach(delegate(CEffect obj) {
			__remove(obj);
		});

		used_effects.Clear();
	}
}
