/*
 * Represents one page of a paged list that owns a fixed set of slot components and fills them in
 * order. A make_* method attaches a slot of type T to each numbered child, or to the page itself,
 * and resets the cursor. Each add_item overload writes into slots[index] and advances it, so reset
 * must come before refilling. No more items may be added than there are slots. refresh redraws
 * every slot from its stored data.
 */
using UnityEngine;
using System.Collections.Generic;

public class CScrollListPage : MonoBehaviour
{
	List<CScrollItemSlot> slots;
	int index;
	
	void Awake()
	{
		slots = new List<CScrollItemSlot>();
	}
	
	public void make_custom_slot<T>(int item_count_per_page) where T : CScrollItemSlot
	{
		for(int i=0; i<item_count_per_page; ++i)
		{
			// Children are numbered from 01, so i = 0 gives "Button_01" and i = 9 gives
			// "Button_10".
			string child_name = string.Format( "Button_{0:D2}", i + 1 );
			CScrollItemSlot item_slot = CGameUtility.find_in(gameObject, child_name).AddComponent<T>();
			// Only this builder calls initialize; the mailbox and single builders do not.
			item_slot.initialize();
			slots.Add( item_slot );
		}
		reset();
	}
	
	public void make_mailbox_slot<T>(int item_count_per_page, string slot_prefix) where T : CScrollItemSlot
	{
		for(int i=0; i<item_count_per_page; ++i)
		{
			// The name is the prefix followed by a two-digit number; i = 2 gives the prefix plus
			// "03".
			string child_name = string.Format( "{0}{1:D2}", slot_prefix, i + 1 );
			CScrollItemSlot item_slot = CGameUtility.find_in(gameObject, child_name).AddComponent<T>();
			slots.Add( item_slot );
		}
		reset();
	}
	
	public void make_single_slot<T>(int item_count_per_page) where T : CScrollItemSlot
	{
		// item_count_per_page is not used; exactly one slot is attached, to the page itself.
		CScrollItemSlot item_slot = gameObject.AddComponent<T>();
		slots.Add( item_slot );
		reset();
	}

	public void reset()
	{
		index = 0;
	}
	
	public List<CScrollItemSlot> get_slots()
	{
		return slots;
	}
	
	public void add_item( MarbleGameServer.ReferenceData.RefItem refitem )
	{
		slots[index].refresh( refitem );
		++index;
	}
	
	public void add_item( MarbleGameServer.Item.CItem item )
	{
		slots[index].refresh_user_item( item );
		++index;
	}

	public void add_item( MarbleGameServer.Dice.CJewel item )
	{
		slots[index].refresh_user_item( item );
		++index;
	}

	public void add_generic_item<T> ( T item )
	{
		slots[index].refresh_generic_slot<T>( item );
		++index;
	}

	public void add_item( MarbleGameServer.Community.CUserMail mail )
	{
		// The mail goes to the component that matches its sender type. Any other sender type
		// leaves the slot unchanged but still uses up its position.
		switch( mail.sender_type )
		{
		case MAIL_SENDER_TYPE.FRIEND:
			slots[index].GetComponent<CFriendMailSlotUI>().refresh( mail );
			break;

		case MAIL_SENDER_TYPE.GM:
			slots[index].GetComponent<CManagerMailSlot>().refresh( mail );
			break;
			
		case MAIL_SENDER_TYPE.FRIEND_FOR_BATTLE:
			slots[index].GetComponent<CFriendBattleMailSlotUI>().refresh( mail );
			break;
		}

		++index;

	}
	
	public void add_item<T>( CRankingSlotData rank ) where T : CScrollItemSlot
	{
		// T selects which component on the slot's GameObject gets the ranking data; that
		// component's refresh override does the drawing.
		slots[index].GetComponent<T>().refresh( rank );
		++index;
	}
	
	public void add_item( CPointMarketSlotData item )
	{
		slots[index].GetComponent<CPointMarketSlotUI>().refresh( item );
		++index;
	}

	public void add_item( MarbleGameServer.ReferenceData.RefBattleGift item )
	{
		slots[index].GetComponent<CGiftSlot>().refresh( item );
		++index;
	}
	
	public void add_item( RefNationalFlag item )
	{
		slots[index].GetComponent<CFlagSlot>().refresh( item );
		++index;
	}
	
	public void add_item( CNationalGain item )
	{
		slots[index].GetComponent<CNationalRankSlotUI>().refresh( item );
		++index;
	}

	public void add_item( CBand item )
	{
		slots[index].refresh (item);
		++index;
	}

	/// <summary>
	/// This index is a slot position and does not move the fill cursor.
	/// </summary>
	public void hide_slot(int index)
	{
		NGUITools.SetActive(slots[index].gameObject, false);
	}
	
	public void refresh()
	{
		// Slots not filled since the last reset are redrawn too, using their older stored data.
		slots.ForEach(obj => {
			obj.refresh_self();
		});
	}
}
