/*
 * Shows the linking effect over chained city blocks, keyed by block number. initialize must run
 * first: it fills pools of four two-block and four three-block effect objects and loads one
 * material per team-colour row. add places a pooled object across the chain's tiles, colours it by
 * the alliance of the city on that block and records a CChainData. remove, clear_unused and
 * clear_all hand those objects back to their pools.
 */
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CCityChainManager : CSingletonMonobehaviour<CCityChainManager>
{
	private CObjectPoolManager<GameObject> double_chain_resources;
	private CObjectPoolManager<GameObject> triple_chain_resources;
	private Dictionary<short, CChainData> chained_city;
	private Dictionary<byte, Material> chain_city_materials;
	/// <summary>
	/// Set after the first initialize so later calls return without reallocating the pools.
	/// </summary>
	private bool dirty_flag_initialized;

	public CCityChainManager()
	{

	}
	
	public void initialize()
	{
		if (dirty_flag_initialized)
		{
			return;
		}

		var chain_double = Resources.Load("Export/Box_base_line_2block");
		var chain_triple = Resources.Load("Export/Box_base_line_3block");

		double_chain_resources = new CObjectPoolManager<GameObject>();
		double_chain_resources.allocate(4, () => {
			GameObject chain_obj = GameObject.Instantiate(chain_double) as GameObject;
			chain_obj.SetActive(false);
			return chain_obj;
		});

		triple_chain_resources = new CObjectPoolManager<GameObject>();
		triple_chain_resources.allocate(4, () => {
			GameObject chain_obj = GameObject.Instantiate(chain_triple) as GameObject;
			chain_obj.SetActive(false);
			return chain_obj;
		});

		chained_city = new Dictionary<short,CChainData>();
		chain_city_materials = new Dictionary<byte, Material>();
		// Materials are keyed by row position in the CHAIN_CITY_MATERIAL list, and that index is
		// later matched against a city's alliance index.
		for (byte i = 0, loop_count = (byte)CSingletonMonobehaviour<CGameReferences>.Instance.ref_teamcolor_ui[UI_TYPE.CHAIN_CITY_MATERIAL].Count;i < loop_count; ++i)
		{
			string resource = CSingletonMonobehaviour<CGameReferences>.Instance.ref_teamcolor_ui[UI_TYPE.CHAIN_CITY_MATERIAL][i].resource;
			chain_city_materials.Add(i, Resources.Load(string.Format("Materials/{0}", resource)) as Material);
		}

		dirty_flag_initialized = true;
	}

	/// <summary>
	/// chain_count가 바뀌면 기존 도시 체인 개체를 renew 해야함
	/// </summary>
	/// <returns><c>true</c>, 기존 체인 개수와 바뀔 값이 다르면 리턴, <c>false</c> 도시 체인 개수가 안바뀜</returns>
	/// <param name="block_number">Block number.</param>
	/// <param name="chain_count">Chain count.</param>
	private bool will_change_chain_count(short block_number, byte chain_count)
	{
		if(chained_city[block_number].chain_count == chain_count)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// 도시 체인 효과 덧붙임
	/// </summary>
	/// <param name="block_number">Block number.</param>
	/// <param name="chain_count">Chain count.</param>
	public bool add(short block_number, byte chain_count)
	{
		// An existing entry with the same count is left in place and add returns false; a
		// different count is removed and rebuilt, so a block holds one effect at a time.
		if (chained_city.ContainsKey(block_number))
		{
			if(will_change_chain_count(block_number, chain_count))
			{
				remove(block_number);
			}
			else
			{
				return false;
			}
		}

		GameObject obj = null;
		CObjectPoolManager<GameObject> container = null;
		Vector3 position = Vector3.zero;
		GameObject target_obj = null;
		if (chain_count <= 2)
		{
			container = double_chain_resources;
			obj = container.pop();

			GameObject tile = CSingletonMonobehaviour<CGameBoardManager>.Instance.get_tile(LOAD_TYPE.main, block_number);
			GameObject next_tile = CSingletonMonobehaviour<CGameBoardManager>.Instance.get_tile(LOAD_TYPE.main, (short)(block_number + 1));
			Vector3 tile_pos = tile.transform.position;
			Vector3 next_tile_pos = next_tile.transform.position;
			// The two-block piece sits midway between this tile and the next; with tiles at x 0
			// and x 2 it lands at x 1.
			position = tile_pos + (next_tile_pos - tile_pos) * 0.5f;
			target_obj = CGameUtility.find_in(obj, "Box_base_line_2block");
		}
		else
		{
			container = triple_chain_resources;
			obj = container.pop();

			// The three-block piece is centred on the middle tile, block_number + 1.
			GameObject tile = CSingletonMonobehaviour<CGameBoardManager>.Instance.get_tile(LOAD_TYPE.main, (short)(block_number + 1));
			position = tile.transform.position;
			target_obj = CGameUtility.find_in(obj, "Box_base_line_3block");
		}

		obj.SetActive(true);
		obj.transform.position = position;
		float angle = CGameBoardManager.get_block_angle_for_chain_effect(block_number);
		obj.transform.rotation = Quaternion.AngleAxis(angle, Vector3.up);

		// 도시 체인의 색상을 변경
		var alliance_index = CSingletonMonobehaviour<CGameBoardManager>.Instance.Citymanager.get_cityinfo(block_number).AllianceIndex;
		// The city on this block must be registered with the city manager or the alliance lookup
		// throws, and its alliance index must have a loaded material.
		target_obj.renderer.material = chain_city_materials[alliance_index];
		chained_city.Add(block_number, new CChainData(obj, container, chain_count));

		return true;
	}

	public void clear_all()
	{
		// Only restores objects inside the loop; the dictionary is cleared afterwards because
		// removing entries during foreach throws.
		foreach (var item in chained_city)
		{
			remove_resource_only(item.Key);
		}
		chained_city.Clear();
	}

	/// <summary>
	/// 업데이트 리스트에 포함되지 않은항목을 제거하여 처리한다.
	/// (리소스 회수)
	/// </summary>
	public void clear_unused(Dictionary<short, byte> updated_list)
	{
		// Keys are collected first and removed afterwards, since remove changes chained_city,
		// which cannot change while it is being enumerated.
		List<short> to_remove = new List<short>();
		foreach (var item in chained_city)
		{
			if (!updated_list.ContainsKey(item.Key))
			{
				to_remove.Add(item.Key);
			}
		}

		to_remove.ForEach((obj) =>
		{
			remove(obj);
		});
	}

	/// <summary>
	/// 도시 체인 효과 제거
	/// </summary>
	/// <param name="block_number">Block number.</param>
	public void remove(short block_number)
	{
		if (!chained_city.ContainsKey(block_number))
		{
			return;
		}

		remove_resource_only(block_number);
		chained_city.Remove(block_number);
	}

	/// <summary>
	/// 리소스 회수만 처리하고 업데이트 리스트에는 신경쓰지 않는다
	/// </summary>
	/// <param name="block_number">Block number.</param>
	private void remove_resource_only(short block_number)
	{
		// Returns the object to its pool but leaves the entry, so callers must remove the key
		// themselves.
		chained_city[block_number].restore();
	}
}
