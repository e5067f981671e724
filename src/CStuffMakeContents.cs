/*
 * Shows an item's slot image and name. Awake adds the slot component to stuff_01 and finds the
 * name label, and refresh fills both from the item.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CStuffMakeContents : MonoBehaviour
{
    CStuffSlotUI stuff_ui;
    UILabel name_ui;

	void Awake()
	{
        stuff_ui = CGameUtility.find_in(this.gameObject, 
                                        "stuff_01").AddComponent<CStuffSlotUI>();
        name_ui = CGameUtility.find_in(this.gameObject, 
                                       "Label_name").GetComponent<UILabel>();
	}
	
    public void refresh( RefItem refitem)
    {
        stuff_ui.refresh(refitem, 1);

        name_ui.text = refitem.item_name;
    }
}
