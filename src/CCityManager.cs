using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 도시건설, 지어지는 도시건물 타입, 도시 파괴 시 관리
/// </summary>
public class CCityManager
{
	/// <summary>
	/// Keyed by block number; a key being present means the block has an owner.
	/// </summary>
	private Dictionary<short, CCity> cities;

	public CCityManager()
	{
		cities = new Dictionary<short, CCity>();
	}

	public void clear()
	{
		cities.Clear();
	}
	
	/// <summary>
	/// 도시 소유자가 있는지 확인
	/// </summary>
	/// <returns><c>true</c>, if owner was ised, <c>false</c> otherwise.</returns>
	/// <param name="block_num">Block number.</param>
	public bool has_owner(short block_num)
	{
		return cities.ContainsKey(block_num);
	}
	
	/// <summary>
	/// 도시의 기초정보는 생성
	/// </summary>
	/// <param name="block_num">Block number.</param>
	/// <param name="strongbox_index">Strongbox index.</param>
	/// <param name="alliance_index">Alliance index.</param>
	public void add(short block_num, byte strongbox_index, byte alliance_index)
	{
		// Re-adding a block replaces its city, dropping any built flags it had.
		if (has_owner(block_num))
		{
			remove_city(block_num);
		}

		// building_skin_index는 0 또는 1의 값이다. strongbox index 짝수 1, 홀수 0
		
		byte building_skin_index = (byte)(1 - strongbox_index % 2);
		// Overrides the parity value above (index 2 would give 1), so every city gets skin 0.
		building_skin_index = 0;
		
		CCity newCity = new CCity(CSingletonMonobehaviour<CGameBoardManager>.Instance.find_block(MarbleGameServer.ReferenceData.LOAD_TYPE.main, block_num), strongbox_index, alliance_index, building_skin_index);

		cities.Add(block_num, newCity);
	}

	public void add_object(CCity city, byte index)
	{
		city.set_object(index);
	}

	public CCity get_cityinfo(short block_num)
	{
		// Throws KeyNotFoundException for a block with no owner; check has_owner first.
		return cities[block_num];
	}

	/// <summary>
	/// 해당 플레이어/팀에 속한 모든 도시정보
	/// </summary>
	/// <returns>The players cities.</returns>
	/// <param name="player">Player.</param>
	public List<CCity> get_players_cities(CPlayer player)
	{
		List<CCity> used_by_cities_own_by_player = new List<CCity>();

		foreach(var items in cities)
		{
			// Matches by alliance, so in team play teammates' cities are included.
			if(items.Value.AllianceIndex == player.AllianceIndex)
			{
				used_by_cities_own_by_player.Add(items.Value);
			}
		}

		return used_by_cities_own_by_player;
	}
	
	public List<CCity> get_same_strongbox_cities(CPlayer player)
	{
		List<CCity> list = new List<CCity>();
		
		foreach(var items in cities)
		{
			if(items.Value.StrongboxIndex == player.StrongboxIndex)
			{
				list.Add(items.Value);
			}
		}
		
		return list;
	}
	
	public List<CCity> get_otherplayers_cities(CPlayer player)
	{
		List<CCity> used_by_cities_unown_by_player = new List<CCity>();
		
		foreach(var item in cities)
		{
			if(item.Value.AllianceIndex != player.AllianceIndex)
			{
				used_by_cities_unown_by_player.Add(item.Value);
			}
		}
		
		return used_by_cities_unown_by_player;
	}

	/// <summary>
	/// 도시소유자를 제거
	/// </summary>
	/// <returns><c>true</c>, if city was removed, <c>false</c> otherwise.</returns>
	/// <param name="block_num">Block number.</param>
	public bool remove_city(short block_num)
	{
		if (!cities.ContainsKey(block_num))
		{
			return false;
		}
		
		cities.Remove(block_num);

		return true;
	}

	public void remove_all_cities(CPlayer player)
	{
		// The matches are collected into a separate list first, so removing from cities does not
		// break iteration.
		get_same_strongbox_cities(player).ForEach((obj) => {
			cities.Remove(obj.RefCity.number);
		});
	}
	
	/// <summary>
	/// 건설된 모든 도시의 메타데이터 반환
	/// </summary>
	/// <returns>The all cities.</returns>
	public Dictionary<short, CCity> get_all_cities()
	{
		// Returns the live dictionary, so callers' changes affect this manager.
		return cities;
	}
}
