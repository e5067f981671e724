using UnityEngine;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;
using System.Linq;

/// <summary>
/// built_objects holds four flags, 1 for built and 0 for not, indexed by structure number.
/// </summary>
public class CCity
{
	private RefBlock refcity; // 필드위에 실제 위치한 도시에 대한 reference information
	private List<byte> built_objects; // 모습을 드러낸 도시구조물에 대한 flag 리스트(number 속성값)
	private byte strongbox_index; // 도시의 소유자 정보
	private byte alliance_index; // 팀전일 경우 팀에 대한 정보
	private byte building_skin_index; // 건설타입에 따른 스킨 인덱스

	public CCity(RefBlock refcity, byte strongbox_index, byte alliance_index, byte building_skin_index)
	{
		this.refcity = refcity;
		this.strongbox_index = strongbox_index;
		this.alliance_index = alliance_index;
		this.building_skin_index = building_skin_index;

		// Fixed at four slots; set_object, is_built and remove_object throw for indexes above 3.
		built_objects = new List<byte>();
		built_objects.Add((byte)0);
		built_objects.Add((byte)0);
		built_objects.Add((byte)0);
		built_objects.Add((byte)0);
	}

	public RefBlock RefCity
	{
		get
		{
			return refcity;
		}
	}

	public List<byte> BuiltObjects
	{
		get
		{
			return built_objects;
		}
	}

	public byte StrongboxIndex
	{
		get
		{
			return strongbox_index;
		}

		set
		{
			strongbox_index = value;
		}
	}

	public byte AllianceIndex
	{
		get
		{
			return alliance_index;
		}

		set
		{
			alliance_index = value;
		}
	}

	public byte BuildingSkinIndex
	{
		get
		{
			return building_skin_index;
		}
	}

	public void set_object(byte index)
	{
		built_objects[index] = 1;
	}

	public bool is_built(byte index)
	{
		return built_objects[index] == 1;
	}

	public void remove_object(byte index)
	{
		built_objects[index] = 0;
	}

	/// <summary>
	/// 도시의 구축물 모두의 통행료를 더한 가격
	/// </summary>
	/// <returns>The tollcost.</returns>
	public long get_tollcost(short room_grade_id)
	{
		long cost = 0;
		for (int i = 0; i < built_objects.Count; ++i)
		{
			if (built_objects[i] == 0)
			{
				continue;
			}

			// Only built slots add toll, so a city with nothing built costs 0.
			cost += refcity.get_tollcost(room_grade_id, (byte)i);
		}
		return cost;
	}

	/// <summary>
	/// 도시의 구축물 모두의 가격을 더한 가격
	/// </summary>
	/// <returns>The buycost.</returns>
	public long calc_buycost(short room_grade_id)
	{
		long cost = 0;
		for (int i = 0; i < built_objects.Count; ++i)
		{
			if (built_objects[i] == 0)
			{
				continue;
			}
			cost += refcity.get_buycost(room_grade_id, (byte)i);
		}
		return cost;
	}

	public bool can_build_more()
	{

		int already_built_object_count = built_objects.Count((is_built)=>{
			return is_built == 1;
		});

		// pre condition test
		if (already_built_object_count >= refcity.build_limit)
		{
			return false;
		}

		int not_yet_built_object_count = built_objects.Count((is_built)=>{
			return is_built == 0;
		});

		// True only while the built count is under build_limit and at least one of the four slots
		// is empty.
		return not_yet_built_object_count >= 1 ? true : false;
	}

	public bool can_player_buy(short room_grade_id, long player_money)
	{
		// Uses the price of the first empty slot; with every slot built, slot 0's price is kept.
		long estimated_cost = refcity.get_buycost(room_grade_id, 0);

		for (int i = 0; i < built_objects.Count; ++i)
		{
			if(built_objects[i] == 0)
			{
				estimated_cost = refcity.get_buycost(room_grade_id, (byte)i);
				break;
			}
		}
	    
		return player_money >= estimated_cost;
	}
	
	/// <summary>
	/// 지어진 도시 전체를 대상으로하는 가치 계산치
	/// </summary>
	/// <returns>The worthcost.</returns>
	public long get_worthcost(short room_grade_id)
	{
		return calc_buycost(room_grade_id);
	}
	
	public long get_worthcost_for_sale(short room_grade_id)
	{
		// Half the summed build cost, truncated, e.g. 1001 gives 500.
		return (long)(calc_buycost(room_grade_id) * 0.5);
	}	
	
	/// <summary>
	/// 가장 최근에 건설된 도시건물의 정보를 가져온다
	/// </summary>
	/// <returns>The greatest object.</returns>
	public int get_greatest_object()
	{
		// Last index of the leading run of built slots; 0 both when nothing is built and when only
		// slot 0 is.
		int number = 0;
		for (int i = 0; i < built_objects.Count; ++i)
		{
			if (built_objects[i] == 0)
			{
				break;
			}
			number = i;
		}

		return number;
	}
}
