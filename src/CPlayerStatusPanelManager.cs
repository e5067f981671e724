/*
 * Shows a status marker over one player by reusing a single shared panel resource. initialize must
 * run before set_status, because it caches the panel's frame and every child whose name contains
 * mark_info_p_txt, and it gathers them only once. set_status moves the panel above the target
 * player, sets the frame material from the player's alliance, and activates only the child named
 * by the message's panel_resource. Panel scale follows the camera type.
 */
using UnityEngine;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;

public class CPlayerStatusPanelManager : MonoBehaviour
{
    private List<GameObject> panels;
    private Vector3 up_scale;
    private Vector3 down_scale;

    GameObject frame;

    void Awake()
    {
        panels = new List<GameObject>();
        up_scale = new Vector3(4, 4, 4);
        down_scale = new Vector3(1.5f, 1.5f, 1.5f);
    }

    public void initialize()
    {
        GameObject panel = CResourceLoader.get_loader().GameResources[RESOURCE_TYPE.PLAYER_STATUS_PANEL];

        panel.SetActive(false);

        // Later calls return here after hiding the panel, so the frame and list keep what the
        // first call gathered.
        if (panels.Count > 0)
            return;

        frame = CGameUtility.find_in(panel, "mark_info_a001");

        // Passing true includes inactive children, which matters because the panel was just
        // deactivated.
        Transform[] children = panel.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < children.Length; i++)
        {
            if (children[i].name.Contains("mark_info_p_txt"))
                panels.Add(children[i].gameObject);
        }
    }

    /// <summary>
    /// A null argument hides every cached child; otherwise all others are hidden and the excluded
    /// one is turned on.
    /// </summary>
    private void hide_all_panels(GameObject exclude_obj)
    {
        panels.ForEach(obj =>
        {
            if (obj != exclude_obj)
                obj.SetActive(false);
        });

        if (exclude_obj != null)
            exclude_obj.SetActive(true);
    }

    public void hide()
    {
        GameObject panel = CResourceLoader.get_loader().GameResources[RESOURCE_TYPE.PLAYER_STATUS_PANEL];
        panel.SetActive(false);
    }

    public void set_status(RefSystemMsg refsystemmsg, bool visible, byte target_player_index)
    {
        hide_all_panels(null);

        GameObject panel = CResourceLoader.get_loader().GameResources[RESOURCE_TYPE.PLAYER_STATUS_PANEL];
        panel.SetActive(false);

		// An empty panel_resource leaves the panel hidden and returns before any player lookup.
		if(refsystemmsg.panel_resource.Length <= 0)
			return;

        panel.SetActive(true);

        hide_all_panels(null);

        CPlayer target = CSingleton<CPlayerManager>.Instance.get_player(target_player_index);

        Vector3 pos = target.transform.position;
        // Only x and z follow the player; the panel keeps its own height.
        pos.y = panel.transform.position.y;
        panel.transform.position = pos;

        // The frame material is chosen by the target's alliance index, so it relies on frame
        // having been set by initialize.
        frame.renderer.material = CResourceLoader.get_loader().playerstatus_frame_materials[target.AllianceIndex];

        GameObject status = CGameUtility.find_in(panel, refsystemmsg.panel_resource);

        hide_all_panels(status);

        // The fixed camera gets 4x scale; every other camera type gets 1.5x.
        if (CSingletonMonobehaviour<CCameraUtil>.Instance.CamType == CCameraUtil.CAMERA_TYPE.FIXED)
            panel.transform.localScale = up_scale;
        else
            panel.transform.localScale = down_scale;
    }
}
