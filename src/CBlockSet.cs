/*
 * Holds tile objects in one list per load type, plus island objects and city ratio text meshes,
 * both keyed by block number.
 */
using UnityEngine;
using System.Collections.Generic;
using MarbleGameServer;

public class CBlockSet
{
	Dictionary<MarbleGameServer.ReferenceData.LOAD_TYPE, List<GameObject>> tiles;
	public Dictionary<MarbleGameServer.ReferenceData.LOAD_TYPE, List<GameObject>> Tiles
	{
		get { return tiles; }
	}

	public Dictionary<short, GameObject> island_objects { get; private set;}
	public Dictionary<short, TextMesh> city_ratio_meshes { get; private set;}

	public CBlockSet()
	{
		tiles = new Dictionary<MarbleGameServer.ReferenceData.LOAD_TYPE, List<GameObject>>();
		city_ratio_meshes = new Dictionary<short, TextMesh>();
		island_objects = new Dictionary<short, GameObject>();
	}

	/// <summary>
	/// Must run once per load type before add_tile uses that type, and a second call for the same
	/// type throws because Dictionary.Add rejects duplicate keys.
	/// </summary>
	public void create(MarbleGameServer.ReferenceData.LOAD_TYPE type)
	{
		tiles.Add(type, new List<GameObject>());
	}

	public void add_city_ratio_text_mesh(short block_number, TextMesh obj)
	{
		city_ratio_meshes.Add(block_number, obj);
	}

	public void add_tile(MarbleGameServer.ReferenceData.LOAD_TYPE load_type, GameObject obj, short block_number)
	{
		tiles[load_type].Add (obj);
	}
}
