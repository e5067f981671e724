/*
 * Spawns item prefabs from Resources onto board blocks and tracks them by block number so destroy
 * can remove them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CObjectGenerator : CSingletonMonobehaviour<CObjectGenerator> {
	private Dictionary<short, GameObject> dockable_objects;
	
	void Awake()
	{
		dockable_objects = new Dictionary<short, GameObject>();
	}

	public void generate(string filename, Vector3 pos, short block_position)
	{
		GameObject inst = Instantiate(Resources.Load("Export/item/" + filename)) as GameObject;
		inst.name = filename + "_" + block_position;
		inst.transform.position = pos;
		// One object per block: Dictionary.Add throws if that block already holds one.
		dockable_objects.Add(block_position, inst);
	}

	public void destroy(short position)
	{
		DestroyImmediate(dockable_objects[position]);
		dockable_objects.Remove(position);
	}

}
