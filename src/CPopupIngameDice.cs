/*
 * Shows the dice results in one label, each number followed by a space, so 3 and 5 become "3 5 ".
 * An empty list leaves the label blank.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;
using System.Collections.Generic;
using NetData;


public class CPopupIngameDice : MonoBehaviour
{
	private UILabel dice_result_ui;
	
	void Awake()
	{
		dice_result_ui = CGameUtility.find_in(gameObject, "dice_number").GetComponent<UILabel>();
	}

	public void show_dice_result(List<short> dice_numbers)
	{
		string result = string.Empty;

		dice_numbers.ForEach((number)=> {
			result += string.Format("{0} ", number);
		});

		dice_result_ui.text = result;
	}
}
