/*
 * Lists the positive benefits of a VIP level, one panel each. Panels are found on first use under
 * vip_info_01, vip_info_02 and so on, and are reused afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.ReferenceData;

// The benefits of the VIP level just reached, one panel per benefit.
public class CVipRewardUI : MonoBehaviour
{
    UILabel level_ui;
    List<CSimpleVipOptionPanel> panels = new List<CSimpleVipOptionPanel>();

    void Awake()
    {
        level_ui = CGameUtility.find_in(gameObject, "num_vip").GetComponent<UILabel>();
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_ok"), gameObject, "on_ok");
    }

    public void refresh(RefVipData vip)
    {
        level_ui.text = vip.level.ToString();
        // Every panel is hidden first, so panels left over from a level with more benefits do not
        // stay visible.
        panels.ForEach(obj => NGUITools.SetActive(obj.gameObject, false));

        int index = 0;
        foreach (RefVipData.VIP_BENEFIT_CODE code in Enum.GetValues(typeof(RefVipData.VIP_BENEFIT_CODE)))
        {
            short value = RefVipData.get_vip_option(vip.need_point, code);
            // NONE and any value of zero or less get no panel, so index counts only the benefits
            // that are shown.
            if (code == RefVipData.VIP_BENEFIT_CODE.NONE || value <= 0)
            {
                continue;
            }
            // Panels are added in order as needed; for example, the third shown benefit with two
            // panels cached adds vip_info_03.
            if (index == panels.Count)
            {
                panels.Add(CGameUtility.find_in(gameObject, string.Format("vip_info_{0:D2}", index + 1)).AddComponent<CSimpleVipOptionPanel>());
            }
            NGUITools.SetActive(panels[index].gameObject, true);
            panels[index++].refresh(code, value);
        }
    }

    void on_ok()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_VIP_REWARD, false);
    }
}
