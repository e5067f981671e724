/*
 * Shows how many credit-card category items the owner's inventory holds, next to a maximum label.
 */
using UnityEngine;

using MarbleGameServer.ReferenceData;
using MarbleGameServer.Item;

public class CStarcardCountUI : MonoBehaviour {
	private UILabel current_count_ui;
	private UILabel max_count_ui;

	private void Awake() {
		current_count_ui = CGameUtility.find_in(gameObject, "page_num_01").GetComponent<UILabel>();
		max_count_ui = CGameUtility.find_in(gameObject, "page_num_02").GetComponent<UILabel>();
		// The maximum label is written only once, here; refresh updates only the current count.
		max_count_ui.text = "50";
	}

	public void refresh() {
		var items = CSingleton<CUserManager>.Instance.Owner.Inventory.find_item_by_category(ITEM_CATEGORY.CREDIT_CARD);

		current_count_ui.text = items.Count.ToString();
	}
}
