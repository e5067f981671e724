/*
 * Shows how many items of a category the owner holds against that category's slot count, as
 * "held/slots". The extension button opens an extension prompt for the category that was last
 * refreshed.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;


public class CInventoryCountUI : MonoBehaviour
{
	private UILabel slot_count;
	private ITEM_CATEGORY category;

	void Awake()
	{
		slot_count = CGameUtility.find_in( this.gameObject, "ex_num_slot" ).GetComponent<UILabel>();
		CGameUtility.add_button_event( CGameUtility.find_in( this.gameObject, "Button_ex" ), this.gameObject, "on_extension" );
	}

	public void refresh( ITEM_CATEGORY category )
	{
		short item_count = 0;
		// Stored so that on_extension opens the prompt for whichever category was shown last.
		this.category = category;

		// Jewels are counted from the jewel inventory, and every other category from the general
		// inventory filtered by category.
		switch( category )
		{
		case ITEM_CATEGORY.JEWEL:
			item_count = (short)CSingleton<CUserManager>.Instance.Owner.jewel_inventory.jewels.Count;
			break;

		default:
			item_count = (short)CSingleton<CUserManager>.Instance.Owner.Inventory.find_item_by_category(category).Count;
			break;
		}

		short extension_count = CSingleton<CUserManager>.Instance.Owner.Inventory.ext_manager.get_slot_count( category );
		slot_count.text = string.Format( "{0}/{1}", item_count, extension_count );
	}


	void on_extension()
	{
		CMessageBoxUtil.show_inventory_extension( category );
	}
}
