/*
 * Shows an item's remaining time in the "dice_time" label and redraws it once a second while the
 * object is enabled. refresh stores the item and redraws at once; the coroutine then redraws the
 * stored item on each tick and does nothing until an item is set.
 */
using UnityEngine;
using MarbleGameServer.Item;
using System.Collections;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;

public class CItemRemainTimeUI : MonoBehaviour
{
    UILabel remain_time_ui;
    CItem item;

    void Awake()
    {
        GameObject remain_obj =  CGameUtility.find_in(gameObject, "dice_time");
        if( remain_obj != null ){
                remain_time_ui = remain_obj.GetComponent<UILabel>();
        }
    }

    public void refresh(CItem item)
    {
        this.item = item;
        refresh_remain_time();
    }

    void refresh_remain_time()
    {
        if( item == null ) return;
        if( remain_time_ui == null ) return;

        remain_time_ui.text = CGameUtility.convert_to_uitime_string(item);
    }


    void OnEnable()
    {
		// Stopping first ensures a re-enable runs only one update loop.
		StopAllCoroutines();

        if( remain_time_ui == null ) return;

        StartCoroutine(update_remain_time());
    }

    IEnumerator update_remain_time()
    {
        // The loop never exits on its own; it ends only when Unity stops the coroutine, such as on
        // disable or destroy.
        while(true){
            refresh_remain_time();
            yield return new WaitForSeconds(1.0f);
        }
    }
}
