/*
 * Shows an item's name on the text_name label when refresh is given a RefItem.
 */
using UnityEngine;

public class CItemTextViewUI : MonoBehaviour
{
    UILabel name_ui;

    UILabel detail_ui;

    void Awake()
    {
        name_ui = CGameUtility.find_in(this.gameObject, "text_name").GetComponent<UILabel>();
    }

    public void refresh(MarbleGameServer.ReferenceData.RefItem refitem)
    {
        name_ui.text = refitem.item_name;
    }
}
