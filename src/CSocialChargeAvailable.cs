/*
 * Shows or hides four child objects, a background and three labels, as a group. Awake collects
 * them once so set_visible can switch them together.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSocialChargeAvailable : MonoBehaviour
{
    List<GameObject> ui_objects;
    void Awake()
    {
        ui_objects = new List<GameObject>();
        ui_objects.Add(CGameUtility.find_in(this.gameObject, "Background01"));
        ui_objects.Add(CGameUtility.find_in(this.gameObject, "Label01"));
        ui_objects.Add(CGameUtility.find_in(this.gameObject, "Label02"));
        ui_objects.Add(CGameUtility.find_in(this.gameObject, "Label03"));
    }

    public void set_visible(bool flag)
    {
        ui_objects.ForEach(obj=>NGUITools.SetActive(obj, flag));
    }
}
