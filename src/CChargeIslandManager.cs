using System.Collections.Generic;
using MarbleGameServer.ReferenceData;
using UnityEngine;
using System.Collections;

public class CChargeIslandManager : CSingletonMonobehaviour<CChargeIslandManager>
{
	public CChargeIslandManager()
	{

	}

	/// <summary>
	/// 섬 주인 바뀜
	/// </summary>
	/// <param name="owner_index">Owner index.</param>
	public void on_island_owner_changed(byte owner_index)
	{
		// Returns at once; locking and unlocking happen inside the coroutine.
		StartCoroutine(action_owner_change(owner_index));
	}

	/// <summary>
	/// owner가 바뀌었을 때 실행되는 코루틴 처리
	/// </summary>
	/// <returns>The owner change.</returns>
	/// <param name="owner_index">Owner index.</param>
	private IEnumerator action_owner_change(byte owner_index)
	{
		// The dispatcher is held locked for the two-second wait and released afterwards.
		CPlaydataDispatcher.Instance.lock_on();

		Debug.Log("owner changed to " + owner_index);

		// 주인 변경 처리를 기다리는 시간
		yield return new WaitForSeconds(2.0f);

		CPlaydataDispatcher.Instance.unlock();
	}
}
