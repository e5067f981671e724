/*
 * Groups the background and label objects of the waiting display so set_visible can turn them all
 * on or off together.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSocialChargeWaiting : MonoBehaviour
{
    private List<GameObject> ui_objects;

	void Awake()
	{
        ui_objects = new List<GameObject>();
		ui_objects.Add(CGameUtility.find_in(gameObject, "Background02"));
		ui_objects.Add(CGameUtility.find_in(gameObject, "Label04"));
		ui_objects.Add(CGameUtility.find_in(gameObject, "Label05"));
		ui_objects.Add(CGameUtility.find_in(gameObject, "Label06"));

	}

	public void set_visible(bool flag)
	{
		ui_objects.ForEach((obj) => 
		{
			// Label05 is also the label that the remaining-time display writes to, so it hides
			// together with this group.
			NGUITools.SetActive(obj.gameObject, flag);
		});
	}
}
