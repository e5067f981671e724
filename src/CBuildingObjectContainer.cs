/*
 * Keeps building prefabs and their colour assets loaded from asset bundles. Each load_from_bundle
 * call appends a pool of inactive clones to the list for its feature, so a building grade is the
 * position of that pool in the list, fixed by load order. Colour assets are stored once per
 * RefMapBuildingColor row, materials for cities and textures for islands and resorts. The getters
 * find the row from map, feature, battle style, player and alliance before reading the matching
 * dictionary.
 */
using BATTLE_STYLE = MarbleGameServer.Enums.SELECTABLES.BATTLE_STYLE;
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CBuildingObjectContainer
{
	public CBuildingObjectContainer()
	{
		building_objects_pool_by_feature = new Dictionary<FEATURE, List<CObjectPoolManager<GameObject>>>();
		building_objects_materials = new Dictionary<RefMapBuildingColor, Material>();
		island_objects_textures = new Dictionary<RefMapBuildingColor, Texture>();
	}

	public Dictionary<FEATURE, List<CObjectPoolManager<GameObject>>> building_objects_pool_by_feature { get; private set; }
	public Dictionary<RefMapBuildingColor, Material> building_objects_materials { get; private set; }
	public Dictionary<RefMapBuildingColor, Texture> island_objects_textures { get; private set; }
	/// <summary>
	/// Rotation of the most recently loaded prefab; each load overwrites it.
	/// </summary>
	public Quaternion source_rotation { get; private set; }

	public void load_from_bundle(AssetBundle bundle, string resource_name, FEATURE feature)
	{
		Debug.Log(resource_name);
		GameObject original_obj = bundle.Load(resource_name) as GameObject;
		source_rotation = original_obj.transform.rotation;
		CObjectPoolManager<GameObject> container = new CObjectPoolManager<GameObject>();

		if (!building_objects_pool_by_feature.ContainsKey(feature))
		{
			building_objects_pool_by_feature.Add(feature, new List<CObjectPoolManager<GameObject>>());
		}

		building_objects_pool_by_feature[feature].Add(container);
		// Pre-creates 23 inactive clones; the factory clones the prefab just loaded from the
		// bundle.
		container.allocate(23, () =>
			{
				return create_building_object(original_obj);
			});

		// Deactivates the loaded prefab once its pool has been filled.
		original_obj.SetActive(false);
	}

	public void load_materials_from_bundle(AssetBundle bundle, RefMapBuildingColor refmapbuilding_color)
	{
		// A row already held in either dictionary is skipped, so repeated loads neither duplicate
		// work nor throw on Add.
		if (building_objects_materials.ContainsKey(refmapbuilding_color) || island_objects_textures.ContainsKey(refmapbuilding_color))
		{
			return;
		}

		var resource = bundle.Load(refmapbuilding_color.resource);
		if (resource == null)
		{
			Debug.LogError(refmapbuilding_color.resource);
		}
		// Features other than City, Island and Resort store nothing.
		switch(refmapbuilding_color.building_type)
		{
			case MarbleGameServer.ReferenceData.FEATURE.City:
				building_objects_materials.Add(refmapbuilding_color, resource as Material);
				break;
			case MarbleGameServer.ReferenceData.FEATURE.Island:
			case MarbleGameServer.ReferenceData.FEATURE.Resort:
				island_objects_textures.Add(refmapbuilding_color, resource as Texture);
			break;
		}
	}

	private GameObject create_building_object(GameObject original_obj)
	{
		GameObject obj = GameObject.Instantiate(original_obj) as GameObject;
		obj.SetActive(false);
		return obj;
	}

	public GameObject pop(FEATURE feature, int building_grade)
	{
		// Throws if the feature was never loaded or building_grade is not below the number of
		// pools loaded for it.
		return building_objects_pool_by_feature[feature][building_grade].pop();
	}

	public void push(GameObject obj, FEATURE feature, int building_grade)
	{
		building_objects_pool_by_feature[feature][building_grade].push(obj);
	}

	public Material get_material(string map_code, FEATURE feature, BATTLE_STYLE battle_style, byte player_index, byte alliance_index)
	{
		var refobj = RefMapBuildingColor.find(map_code, feature, battle_style, player_index, alliance_index);
		return building_objects_materials[refobj];
	}

	public Texture get_texture(string map_code, FEATURE feature, BATTLE_STYLE battle_style, byte player_index, byte alliance_index)
	{
		var refobj = RefMapBuildingColor.find(map_code, feature, battle_style, player_index, alliance_index);
		return island_objects_textures[refobj];
	}
}
