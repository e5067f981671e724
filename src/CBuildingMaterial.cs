/*
 * Holds an instantiated copy of a loaded material tagged with the player and alliance indices it
 * was made for, so callers can check is_same before loading another.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CBuildingMaterial
{
	private byte player_index;
	private byte alliance_index;
	public UnityEngine.Material material { get; private set; }

	public void load(byte player_index, byte alliance_index, string resource)
	{
		this.player_index = player_index;
		this.alliance_index = alliance_index;
		material = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(resource)) as UnityEngine.Material;
	}

	public bool is_same(byte player_index, byte alliance_index)
	{
		return this.player_index == player_index && this.alliance_index == alliance_index;
	}
}
