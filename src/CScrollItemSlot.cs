/*
 * Abstract base for the scroll-list slots. It stores the RefItem and CItem last shown and links a
 * tap on the slot's BoxCollider to on_purchase. It toggles between a currency icon and an owned
 * marker by inventory state. Subclasses implement on_purchase and initialize and override the
 * refresh overloads they handle. refresh_self redraws from whatever was stored.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.Item;

public abstract class CScrollItemSlot : MonoBehaviour
{
	UISprite				charimg;
	UILabel					product_name;
	UILabel					price_ui;
	
	GameObject				already_bought_text;
	GameObject				currency_img;

	public RefItem			refitem				{ get; private set; }
	public CItem			item				{ get; private set; }

	public abstract void on_purchase();
	public abstract void initialize();

	/// <summary>
	/// This must run before refresh(RefItem), because refresh_bought_img toggles the two objects
	/// found here.
	/// </summary>
	public void init_public_ui()
	{
		add_button_event();
		currency_img				= CGameUtility.find_in( gameObject, "img" );
		already_bought_text			= CGameUtility.find_in( gameObject, "img_have" );
	}

	public void add_button_event()
	{
		UIButtonMessage				msg = null;

		BoxCollider box				= gameObject.GetComponent<BoxCollider>();
		if( box != null ){
			// A zero-depth box is given depth 1 so the collider has volume; for example (100,40,0)
			// becomes (100,40,1).
			if(box.size.z <= 0) {
				Vector3 size = box.size;
				size.z = 1;
				box.size = size;
			}
			// Without a BoxCollider nothing is added, so the slot never gets on_purchase. Each
			// call adds another UIButtonMessage.
			msg						= gameObject.AddComponent<UIButtonMessage>();
			msg.target				= gameObject;
			msg.functionName		= "on_purchase";
		}
	}

	/// <summary>
	/// Returns false only when the item is owned and duplicates are not allowed; an owned item that
	/// allows duplicates still returns true.
	/// </summary>
	public bool can_purchase( RefItem refitem ){
		bool has_item				= CSingleton<CUserManager>.Instance.Owner.Inventory.has_item( refitem );
		
		if( has_item && refitem.available_purchase_duplication() == false )
			return false;
	
		return true;
	}

	public virtual void refresh( RefItem refitem )
	{
		memory_refitem				( refitem );
		refresh_bought_img			( refitem );
	}

	/// <summary>
	/// The band argument is not read; this redraws the stored refitem and returns early when none
	/// was stored.
	/// </summary>
	public virtual void refresh( CBand band )
	{
		if(refitem == null)
			return;
		memory_refitem (refitem);
		refresh_bought_img (refitem);
	}

	public virtual void refresh_generic_slot<T> ( T refjewel_recipe) 
	{
		// SendMessage calls refresh_object on every script on this GameObject. With default
		// options, Unity logs an error when no script receives it.
		base.SendMessage("refresh_object", refjewel_recipe);
	}
	
	public void memory_refitem( RefItem refitem )
	{
		this.refitem				= refitem;
	}
	
	private void refresh_bought_img( RefItem refitem )
	{
		if(can_purchase(refitem))
		{
			NGUITools.SetActive( currency_img, true );
			NGUITools.SetActive( already_bought_text, false );
		}
		else
		{
			NGUITools.SetActive( currency_img, false );
			NGUITools.SetActive( already_bought_text, true );
		}
	}
	
	public virtual void refresh_self()
	{
		if(refitem != null) {
			// The virtual call reaches any subclass override of refresh(RefItem).
			refresh(refitem);	
		}
		if(item != null) {
			refresh_user_item(item);
		}
	}

	public virtual void refresh_user_item( CItem item )
	{
		this.item					= item;
	}

	public virtual void refresh( CRankingSlotData data ){}
	public virtual void refresh_user_item( MarbleGameServer.Dice.CJewel jewel ){}

	public void save_item( CItem item )
	{
		this.item					= item;
	}
}
