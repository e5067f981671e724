/*
 * Binds a cheat roll button for each number in the list. Each button is found by a two-digit name,
 * so 7 finds Button_07, and is given a CCheatRollButton that sends that number.
 */
using UnityEngine;
using System.Collections.Generic;

public class CCheatRollDiceUI : MonoBehaviour 
{
	// Use this for initialization
	void Awake () 
    {
        List<short> rolls= new List<short>();
        rolls.Add(1);
        rolls.Add(3);

        rolls.Add(4);
        rolls.Add(5);
        rolls.Add(6);

        rolls.Add(7);
        rolls.Add(8);

        rolls.Add(9);
        rolls.Add(10);
        rolls.Add(11);

        rolls.ForEach(number =>
        {
            GameObject roll = CGameUtility.find_in(gameObject, string.Format("Button_{0:D2}", number));
            roll.AddComponent<CCheatRollButton>().initialize(number);
        });
	}
}
