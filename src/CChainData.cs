/*
 * Pairs a shown chain effect object with the pool it came from and its chain count; restore hides
 * the object and returns it to that same pool.
 */
using UnityEngine;

public class CChainData
{
	private GameObject chain_obj;
	private CObjectPoolManager<GameObject> container;

	public CChainData(GameObject chain_obj, CObjectPoolManager<GameObject> container, byte chain_count)
	{
		this.chain_obj = chain_obj;
		this.container = container;
		this.chain_count = chain_count;
	}

	public byte chain_count { get; private set; }

	/// <summary>
	/// 자원을 회수하는 용도
	/// </summary>
	public void restore()
	{
		chain_obj.SetActive(false);
		container.push(chain_obj);
	}
}
