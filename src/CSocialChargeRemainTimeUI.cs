/*
 * Shows the remaining wait time for one free-charge type, reading it again from the owner's
 * free-charge manager once a second while the object is enabled.
 */
using UnityEngine;
using System.Collections;

public class CSocialChargeRemainTimeUI : MonoBehaviour
{
    private FREE_CHARGE_TYPE charge_type;
    private UILabel remain_time_ui;

    void Awake()
    {
        remain_time_ui = CGameUtility.find_in(gameObject, "Label05").GetComponent<UILabel>();
    }

    public void refresh(FREE_CHARGE_TYPE charge_type)
    {
        this.charge_type = charge_type;
    }

    public void refresh_remain_time()
    {
        remain_time_ui.text = CSingleton<CUserManager>.Instance.Owner.social_free_charge_manager.get_remain_time_str(charge_type);
    }

    private void OnEnable()
    {
        // Stopping first leaves only one update loop when the object is enabled again; no loop
        // starts without an owner or before Awake has found the label.
        StopAllCoroutines();

        if (CSingleton<CUserManager>.Instance.Owner == null)
            return;
        
        if (remain_time_ui == null)
            return;

        StartCoroutine(update_remain_time());
    }
    
    private IEnumerator update_remain_time()
    {
        while (true)
        {
            refresh_remain_time();
            yield return new WaitForSeconds(1.0f);
        }
    }
}
