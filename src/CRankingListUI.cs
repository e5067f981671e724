/*
 * Shows a ranking as a scroll list of pages that hold one user each, plus an optional slot for the
 * viewing player's own rank. A page manager splits the full ranking into pages. Dragging the list
 * far enough past its top or bottom steps to the previous or next page and shows a system popup
 * for half a second. It then rebuilds the list and resets its scroll position. initialize must run
 * before any refresh or drag, since it creates the scroll list the other methods use.
 */
using System.Collections.Generic;
using UnityEngine;

public class CRankingListUI : MonoBehaviour
{
	private CScrollListCommon list_common;
	private CRankingSlotMeUI rank_slot_me;
	private CGameUtility.Func top_callback = null;
	private CGameUtility.Func bottom_callback = null;

	private CListPageManager page_manager;
	private CScrollItemSlot scroll_type = null;

	public void initialize<T>(string item_obj_name, string scroll_area_name, string slot_prefix, string slot_me_name) where T : CScrollItemSlot {
		UIDraggablePanel draggable_panel = CGameUtility.find_in(this.gameObject, scroll_area_name).GetComponent<UIDraggablePanel>();
		// The drag callback is bound to the same T, so page changes rebuild slots of the type
		// given here.
		draggable_panel.on_dragging_finished_callback = this.on_dragging_finished<T>;

		this.list_common = this.gameObject.AddComponent<CScrollListCommon>();
		this.list_common.initialize<T>(item_obj_name, scroll_area_name, USER_COUNT_OF_PAGE, slot_prefix);
		// An empty name means no own-rank slot, and the other methods check rank_slot_me for null.
		if(slot_me_name.Length > 0) {
			this.rank_slot_me = CGameUtility.find_in(this.gameObject, slot_me_name).AddComponent<CRankingSlotMeUI>();
		}
	}

	public void set_draggablepanel_scroll_callback(CGameUtility.Func top_callback, CGameUtility.Func bottom_callback) {
		this.top_callback = top_callback;
		this.bottom_callback = bottom_callback;
	}

	private void on_dragging_finished<T>(Vector3 constraint) where T : CScrollItemSlot {
		// Drags shorter than 80 units either way are ignored. For example, y = 120 moves to the
		// previous page, and y = -50 does nothing.
		if(Mathf.Abs(constraint.y) < 80.0f) {
			return;
		}

		List<CRankingSlotData> paged_list = null;
		if (constraint.y > 0.0f) {
			if(this.page_manager.can_move_prev() == false) {
				return;
			}
			paged_list = this.page_manager.move_prev();
			if (this.top_callback != null) {
				top_callback();
			} 
		}
		else if (constraint.y < 0.0f) {
			if(this.page_manager.can_move_next() == false) {
	    		return;
	    	}
			paged_list = this.page_manager.move_next();
			if (this.bottom_callback != null) {
				this.bottom_callback();
	    	}
		}

		// The popup stays up during the 0.5 second wait and is hidden again once the new page is
		// drawn.
		CUIManager.get_uimanager().set_visible(UISTATE.POPUP_SYSTEM_TYPE_01, true);

		base.StartCoroutine(CHelper.waiting_and(0.5f, () => {
			// After a page change the own-rank slot is refreshed with null, and the owner is
			// included in the list.
			this.refresh_on_scroll<T>(paged_list, null, true);
			this.reset_position();
			CUIManager.get_uimanager().set_visible(UISTATE.POPUP_SYSTEM_TYPE_01, false);
		}));
	}

	public void refresh<T>(List<CRankingSlotData> ranks, CRankingSlotData rank_me, bool include_owner) where T : CScrollItemSlot {
		List<CRankingSlotData> paged_list = this.page_manager.make_paged_list(ranks);
		this.refresh_on_scroll<T>(paged_list, rank_me, include_owner);
	}
	
	private void refresh_on_scroll<T>(List<CRankingSlotData> paged_list, CRankingSlotData rank_me, bool include_owner) where T : CScrollItemSlot {
		CSalesDeskMaker.make_social_ranking<T>(paged_list, this.list_common.scrolllist, USER_COUNT_OF_PAGE, include_owner);

    	if(this.rank_slot_me != null) {
        	this.rank_slot_me.refresh(rank_me);
        }
	}

	public void set_visible(bool flag) {
		this.list_common.set_visible(flag);
		this.list_common.scrolllist.ActiveItemSlots.ForEach((GameObject obj) =>
		 {
			 NGUITools.SetActive(obj, flag);
		 });
        if(this.rank_slot_me != null) {
            NGUITools.SetActive(this.rank_slot_me.gameObject, flag);
        }
    }

    public void reset_position() {
    	this.list_common.reset_position();
    }

    public void refresh_user_slots() {
    	CSalesDeskMaker.refresh_social_ranking(this.list_common.scrolllist);
    }

    public void refresh_user_slot(string user_key) {
    	bool find = false;
    	// Only the first slot that matches the key is refreshed and gets the heart effect; the
    	// outer break stops the page scan as well.
    	foreach(GameObject item in this.list_common.scrolllist.ActiveItemSlots) {
    		CScrollListPage page_obj = item.GetComponent<CScrollListPage>();
    		foreach(CRankingSlot slot in page_obj.get_slots()) {
    			if (slot.is_same(user_key)) {
    				slot.refresh_self();
    				slot.turnon_heart_effect();
    				find = true;
    				break;
    			}
    		}

    		if (find) {
    			break;
    		}
    	}
    }

    private static readonly int USER_COUNT_OF_PAGE = 1;

    private void Awake() {
    	this.page_manager = new CListPageManager();
    }
}
