/*
 * Keeps a pool of cloned UI objects for each UI state, and keeps shown objects pinned on screen to
 * a board position every frame. make_objectpool must run for a state before pop or either show
 * method, because both dictionaries are filled only there. Showing pairs the object with a pooled
 * CPositionObject in update_list, which Update walks each frame. Objects come back through the
 * one-second timer, restore_to_pool_immediately or restore_all_to_pool.
 */
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;
using UnityEngine;


public class CMultipleUIObjectManager : CSingletonMonobehaviour<CMultipleUIObjectManager>
{
	public delegate void FuncData(GameObject obj);

	Dictionary<UISTATE, CObjectPoolManager<GameObject>> ui_objects;
	Dictionary<UISTATE, List<GameObject>> used_states;

	CObjectPoolManager<CPositionObject> position_objects;
	List<CPositionObject> update_list;

	void Awake()
	{
		ui_objects = new Dictionary<UISTATE, CObjectPoolManager<GameObject>>();
		used_states = new Dictionary<UISTATE, List<GameObject>>();
		position_objects = new CObjectPoolManager<CPositionObject>();
		// 32 position records are preallocated, and each shown object holds one until it is
		// returned.
		position_objects.allocate(32, ()=>{return new CPositionObject();});

		update_list = new List<CPositionObject>();
	}

	public void make_objectpool(UISTATE state, short count_to_create)
	{
		// A second call for the same state logs an error and keeps the existing pool.
		if( ui_objects.ContainsKey(state) )
		{
			Debug.LogError("Already exist in ui object pool!! " + state);
			return;
		}

		GameObject obj = CUIManager.get_uimanager().get_object(state);
		ui_objects.Add( state, new CObjectPoolManager<GameObject>());
		ui_objects[state].allocate(count_to_create, ()=>
		{
			// Each clone copies the template's parent, local position and scale, and stays
			// inactive until it is shown.
			GameObject item = Instantiate(obj) as GameObject;
			item.transform.parent = obj.transform.parent;
			item.transform.localPosition = obj.transform.localPosition;
			item.transform.localScale = obj.transform.localScale;
			item.SetActive(false);
			return item;
		});

		used_states.Add( state, new List<GameObject>() );
	}

	void Update()
	{
		update_list.ForEach(obj =>
        {
			CUIManager.get_uimanager().set_position_on_screen(obj.obj, obj.map_pos);
        });
	}

	private CPositionObject show(GameObject obj, UISTATE state, Vector3 map_pos, short block_number)
	{
		NGUITools.SetActive(obj, true);

		CPositionObject pooled_obj = position_objects.pop();
		pooled_obj.refresh(obj, map_pos);
		update_list.Add(pooled_obj);

		// 돈과 city가 겹쳐보이니까, city가 위에 보이도록 하자.
		Vector3 pos = obj.transform.position;
		// The depth is the template's z plus the block's gui_zorder: for example, a template z of
		// 0 and a gui_zorder of -0.1 give -0.1.
		pos.z = CUIManager.get_uimanager().get_object(state).transform.position.z;
		pos.z += CSingletonMonobehaviour<CGameBoardManager>.Instance.find_block(LOAD_TYPE.main, block_number).gui_zorder;
		obj.transform.position = pos;

		return pooled_obj;
	}

	// mc: character pos => status
	public void show_by_citystatus(UISTATE state, Vector3 map_pos, short block_number, FuncData fn)
	{
		GameObject obj = pop(state);
		CPositionObject pooled_obj = show(obj, state, map_pos, block_number);
		fn(obj);
		
		// After one second the object leaves the used list, returns inactive to its pool, and its
		// position record stops updating.
		StartCoroutine(CHelper.waiting_and(1.0f, ()=>
       	{
			used_states[state].Remove(obj);
			restore_to_pool(state, obj);
			position_objects.push(pooled_obj);
			update_list.Remove(pooled_obj);
       	}));
	}

	// mc: front character
	public void show_city_choice(UISTATE state, Vector3 map_pos, long price, short block_number, FuncData fn)
	{
		// Unlike show_by_citystatus, nothing releases this object on a timer; it stays until one
		// of the restore methods returns it.
		GameObject obj = pop(state);
		CPositionObject pooled_obj = show(obj, state, map_pos, block_number);
		obj.GetComponent<CCityPriceboard>().refresh(price);
		fn(obj);
	}

	public GameObject pop( UISTATE state )
	{
		GameObject obj = ui_objects[state].pop();
		used_states[state].Add(obj);
		return obj;
	}
	
	// legacy code
	public GameObject pop_with_update( UISTATE state, Vector3 map_pos )
	{
		CPositionObject pos_obj = position_objects.pop();
		GameObject gameobj = pop(state);

		pos_obj.refresh(gameobj, map_pos);
		update_list.Add(pos_obj);
		return gameobj;
	}

	public void restore_all_to_pool(UISTATE state)
	{
		// All position records in update_list are released and the list cleared, while only
		// objects of the given state go back to their pool.
		update_list.ForEach(obj =>
        {
			position_objects.push(obj);
        });
		update_list.Clear();
	
		used_states[state].ForEach(obj =>
        {
			restore_to_pool(state, obj);
        });
		used_states[state].Clear();
	}

	private void restore_to_pool(UISTATE state, GameObject obj)
	{
		ui_objects[state].push(obj);
		obj.SetActive(false);
	}

	public void restore_to_pool_immediately(UISTATE state, GameObject obj)
	{
		ui_objects[state].push( obj );
		// Unlike restore_to_pool, this also drops the object from the state's used list.
		used_states[state].Remove(obj);
		obj.SetActive(false);
	}
	
}

/// <summary>
/// Reusable pair of a UI object and the board position it follows; refresh overwrites both, so a
/// record can be recycled from the pool.
/// </summary>
public class CPositionObject
{
	public GameObject obj {get; private set;}
	public Vector3 map_pos {get; private set;}

	public void refresh(GameObject obj, Vector3 map_pos)
	{
		this.obj = obj;
		this.map_pos = map_pos;
	}
}
