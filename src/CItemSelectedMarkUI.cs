/*
 * Shows the "char_card_wear" mark when the given item, reference item or character is the owner's
 * active one in its category. Each overload hides the mark first and shows it again only on a
 * match, so a mark from an earlier refresh does not linger.
 */
using UnityEngine;
using MarbleGameServer.Item;
using MarbleGameServer.Character;

public class CItemSelectedMarkUI : MonoBehaviour
{
    GameObject selected_mark_bg;

    void Awake()
    {
        selected_mark_bg = CGameUtility.find_in(gameObject, "char_card_wear");
    }

    public void refresh(CItem item)
    {
        if( selected_mark_bg != null ) {
            NGUITools.SetActive(selected_mark_bg, false);
            // Compares database ids, so two owned copies of the same reference item are told
            // apart.
            if( CSingleton<CUserManager>.Instance.Owner.ActiveItems[item.Refitem.category].ItemDBID == item.ItemDBID )
            {
                NGUITools.SetActive(selected_mark_bg, true);
            }
        }
    }

    public void refresh_for_single_item(MarbleGameServer.ReferenceData.RefItem refitem)
    {
        if( selected_mark_bg != null ) {
            NGUITools.SetActive(selected_mark_bg, false);
            // Compares reference ids, so any owned instance of this RefItem counts as selected.
            if( CSingleton<CUserManager>.Instance.Owner.ActiveItems[refitem.category].Refitem.id == refitem.id ) {
                NGUITools.SetActive(selected_mark_bg, true);
            }
        }
    }

    public void refresh(CCharacter character)
    {
        if( selected_mark_bg != null ) {
            NGUITools.SetActive(selected_mark_bg, false);
            // The character's char_idx is compared against the active item's ItemDBID.
            if( CSingleton<CUserManager>.Instance.Owner.ActiveItems[character.refitem.category].ItemDBID == character.char_idx ) 
            {
                NGUITools.SetActive(selected_mark_bg, true);
            }
        }
    }
}
