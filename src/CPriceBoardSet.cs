/*
 * Turns each direct child of this board into a price slot keyed by the child's name. Each refresh
 * hides every slot, then shows only the slots named by a listed city's resource. It fills in each
 * shown slot's price and registers the slot with the city price board manager under the city's
 * number. Regular cities get a price computed by type, and instant cities show their own cost.
 */
using System.Collections.Generic;
using UnityEngine;

public class CPriceBoardSet : MonoBehaviour
{
	private Dictionary<string, CPriceBoardSlot> slots;

	public void refresh(List<CCity> available_cities, PRICE_TYPE price_type, float option_ratio) {
		foreach(KeyValuePair<string, CPriceBoardSlot> it in slots) {
			it.Value.set_visible(false);
		}
		available_cities.ForEach((city) => {
			// A city whose resource names no child makes the dictionary lookup throw
			// KeyNotFoundException.
			CPriceBoardSlot slot = slots[city.RefCity.resource].GetComponent<CPriceBoardSlot>();
			slot.set_visible(true);
			slot.refresh(0, price_type, city, option_ratio);
			CSingletonMonobehaviour<CCityPriceBoardManager>.Instance.add(city.RefCity.number, slot);
		});
	}

	public void refresh(List<CInstantCity> available_cities, PRICE_TYPE price_type, float option_ratio) {
		foreach(KeyValuePair<string, CPriceBoardSlot> it in slots) {
			it.Value.set_visible(false);
		}
		available_cities.ForEach((city) => {
			CPriceBoardSlot slot = slots[city.original_city.RefCity.resource].GetComponent<CPriceBoardSlot>();
			slot.set_visible(true);
			slot.refresh(city.cost, city.original_city);
			CSingletonMonobehaviour<CCityPriceBoardManager>.Instance.add(city.number, slot);
		});
	}

	private void Awake() {
		this.slots = new Dictionary<string, CPriceBoardSlot>();
		Transform my = this.gameObject.transform;
		var input_list = this.gameObject.GetComponentsInChildren<Transform>();
		foreach(var child in input_list) {
			// GetComponentsInChildren also returns this object and deeper descendants; the parent
			// test keeps only direct children.
			if(child.parent == my) {
				this.slots.Add(child.name, child.gameObject.AddComponent<CPriceBoardSlot>());
			}
		}
	}
}
