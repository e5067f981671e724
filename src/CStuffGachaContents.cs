/*
 * Writes a cost as plain digits into the num_cost label, with no digit grouping.
 */
using UnityEngine;

public class CStuffGachaContents : MonoBehaviour
{
    UILabel cost_ui;

	void Awake()
	{
        cost_ui = CGameUtility.find_in(this.gameObject, "num_cost").GetComponent<UILabel>();
	}
    
    public void refresh(short cost)
    {
        cost_ui.text = cost.ToString();
    }
}
