/*
 * Finds the mission number and text objects on wake. refresh only hides both of them.
 */
using UnityEngine;

public class CBattlePlayerSlotMissionUI : MonoBehaviour
{
    private GameObject mission_num;
    private GameObject mission_text;

    private void Awake()
    {
        mission_num = CGameUtility.find_in(gameObject, "mission_num");
        mission_text = CGameUtility.find_in(gameObject, "mission_text");
    }

    public void refresh()
    {
        NGUITools.SetActive(mission_num, false);
        NGUITools.SetActive(mission_text, false);
    }
    
}
