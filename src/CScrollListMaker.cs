/*
 * Fills a UIGrid with pooled clones of a template object. initialize stores the grid and template
 * and sets up a pool whose factory clones the template, runs the caller's on_create hook and
 * returns the clone inactive. make returns all active clones to the pool, takes count clones,
 * parents them under the grid and repositions it, optionally centring. initialize must run before
 * make.
 */
using UnityEngine;
using System.Collections.Generic;

public class CScrollListMaker	: MonoBehaviour
{
	public	delegate	void		Func			( GameObject obj );
	
	UIGrid									scroll_area;
	
	GameObject								listitem_original;
	
	CObjectPoolManager<GameObject>			item_slots;
	List<GameObject>						active_item_slots;
	
	bool									option_center;
	
	public List<GameObject>					ActiveItemSlots { get { return active_item_slots; } }

	public void initialize(UIGrid area, GameObject original, Func on_create)
	{
		scroll_area			= area;
		listitem_original	= original;
		
		item_slots = new CObjectPoolManager<GameObject>();
		item_slots.allocate(1, delegate {
			// The template is activated only for Instantiate, so the clone is created active and
			// its scripts' Awake runs before on_create sees it.
			listitem_original.SetActive(true);
			GameObject clone_obj = Instantiate(listitem_original) as GameObject;
			listitem_original.SetActive(false);
			on_create(clone_obj);
			
			NGUITools.SetActive(clone_obj, false);
			
			return clone_obj;
		});
		
		active_item_slots		= new List<GameObject>();
		option_center = false;
	}
	
	public void set_center(bool flag) {
		option_center = flag;
	}
	
	public void make(int count)
	{
		active_item_slots.ForEach( obj => 
		{
			// Detaching before pooling means returned clones are no longer grid children when
			// Reposition lays the grid out.
			obj.transform.parent = null;
			
			NGUITools.SetActive( obj, false );
			
			item_slots.push( obj );
		});
		
		active_item_slots.Clear();
		
		for(int i = 0; i < count; ++i)
		{
			var obj = item_slots.pop();
			NGUITools.SetActive( obj, true ); 

			Vector3 localpos_bk = obj.transform.localPosition;
			// parent설정 후 localPosition 복원
			obj.transform.parent = scroll_area.transform;
			
			// The scale is reset because reparenting can change it.
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = localpos_bk;
			
			active_item_slots.Add(obj);
		}

		// 생성 직후 리포지션으로 insert
		scroll_area.Reposition();

		NGUITools.SetActive(listitem_original, false);

		if(option_center)
		{
			position_to_center(count);
		}
	}

	private void position_to_center(int item_count)
	{
		// For 4 cells of width 100 the width is 200 - 50 = 150, so the grid moves to x = -150 and
		// the middle of the row lands at x = 0.
		float width = item_count*scroll_area.cellWidth/2f;
		width -= scroll_area.cellWidth/2f;

		Vector3 localPos = scroll_area.transform.localPosition;
		localPos.x = -width;

		scroll_area.transform.localPosition = localPos;
	}

	public void refresh()
	{
		// 최초에 로드하면 wrapcontent 에 의해 자식들이 나타나 버리기에..
		NGUITools.SetActive(listitem_original, false);
	}
}
