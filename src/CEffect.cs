/*
 * Ties an effect's reference data to its pooled game object.
 */
using UnityEngine;
using MarbleGameServer;

public class CEffect : MonoBehaviour {

	public void set_effectdata(RefEffect effect)
	{
		ref_effect = effect;
	}

	public RefEffect ref_effect { get; private set; }
}
