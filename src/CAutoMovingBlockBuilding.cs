/*
 * Shows a number from one to seven on a building by enabling one of seven child digit objects and
 * swapping the renderer material for the given moving side; Awake must collect the digits before
 * refresh is called.
 */
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;

public class CAutoMovingBlockBuilding : UnityEngine.MonoBehaviour
{
	private readonly int MAX_DIGIT = 7;
	private List<UnityEngine.GameObject> digit_objects;

	// 각 쪽 side에 대한 material을 dictionary에 담아둔다
	private Dictionary<RefMovingBlock.MOVING_SIDE, UnityEngine.Material> side_materials;

	private void Awake()
	{
		var digit = CGameUtility.find_in(gameObject, "BG_build_digit");
		digit_objects = new List<UnityEngine.GameObject>();
		for(int i = 1; i <= MAX_DIGIT; ++i)
		{
			digit_objects.Add(CGameUtility.find_in(digit, string.Format("BG_build_digit_{0}", i)));
		}
	}

	public void refresh(RefMovingBlock.MOVING_SIDE side, short number)
	{
		digit_objects.ForEach((obj)=>{ obj.SetActive(false); });
		// number is 1-based, so 3 turns on BG_build_digit_3 at index 2.
		int digit_index = number - 1;
		digit_objects[digit_index].SetActive(true);
		gameObject.renderer.material = CResourceLoader.get_loader().movingblock_side_materials[side];
	}
}
