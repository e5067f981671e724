/*
 * Handles the server's replies for the item shop, the my-room dice and jewel screens, star-card
 * packs and in-app receipt checks. initialize maps each protocol id to a handler, some of which
 * are static handlers on other classes. Each handler wraps the payload in a CPacketParser and pops
 * its fields in the fixed order the packet carries them. It writes the results into the owner
 * CUser held by CUserManager, then refreshes or opens the matching UI. Dice and jewel acks come
 * through one dispatcher, which reads a behaviour byte, hands the same parser to a sub-handler and
 * destroys it afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.Item;
using MarbleGameServer.Dice;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.BattlePlay;
using MarbleGameServer.BattlePlay.Moving;
using MarbleGameServer.BattlePlay.CreditCard;
using Point = MarbleGameServer.BattlePlay.Moving.Point;

public class CItemShopListener : CMsgListener
{
	public CItemShopListener ()
	{
	}
	
	/// <summary>
	/// Fills this listener's dispatch table. Acks shared with other screens point at static
	/// handlers on other classes instead of copies of them.
	/// </summary>
	public void initialize ()
	{
		register_function(PROTOCOL.CHARACTER_CARD_BEHAVIOUR_ACK, new RecvFunc(CCharacterMsgListener.on_character_card_behaviour_ack));
		register_function(PROTOCOL.EXIT_MYROOM_ACK, new RecvFunc(CCharacterMsgListener.on_exit_myroom_ack));
		register_function(PROTOCOL.CHANGE_ACTIVE_ITEM_ACK, new RecvFunc(CCharacterMsgListener.on_change_active_item_ack));
		register_function(PROTOCOL.EXIT_ITEMSHOP_ACK, new RecvFunc(this.on_exit_itemshop_ack));
		register_function(PROTOCOL.BUY_ITEM_ACK, new RecvFunc(on_buyitem_ack));
		register_function(PROTOCOL.CHARGE_TICKET_ACK, new RecvFunc(CUserinfoBarUI.on_charge_ticket_ack));
		register_function(PROTOCOL.ITEM_EXPIRED_ACK, new RecvFunc(CMainMenuListener.on_item_expired_ack));
		register_function(PROTOCOL.ENTER_MYROOM_ACK, new RecvFunc(CMainMenuListener.on_enter_myroom_ack));
		register_function(PROTOCOL.ENTER_ITEMSHOP_ACK, new RecvFunc(CMainMenuListener.on_enter_itemshop_ack));
		register_function(PROTOCOL.VERIFY_RECIPT_ACK, new RecvFunc(on_verify_receipt_ack));
		register_function(PROTOCOL.DICE_JEWEL_BEHAVIOUR_ACK, new RecvFunc(on_dice_jewel_behaviour_ack));
		register_function(PROTOCOL.INVENTORY_EXTENSION_ACK, new RecvFunc(on_inventory_extension_ack));
		register_function(PROTOCOL.SOCIAL_BEHAVIOUR_ACK, new RecvFunc(CMainMenuListener.on_social_behaviour_ack));
		register_function(PROTOCOL.UPDATE_ACCOUNT_DATA, new RecvFunc(CMainMenuListener.on_update_account_data));
		register_function(PROTOCOL.POST_TO_BAND_ACK, new RecvFunc(this.on_post_to_band_ack));
		register_function(PROTOCOL.OUTSIDE_SYSTEM_MESSAGE, new RecvFunc(CMainMenuListener.on_recv_outside_system_message));
		register_function(PROTOCOL.SHOP_COOLTIME_INFO_ACK, new RecvFunc(on_shop_cooltime_info_ack));
		register_function(PROTOCOL.NOT_CONSUME_ITEMLIST_ACK, new RecvFunc(CMainMenuListener.on_not_consume_itemlist_ack));
		register_function(PROTOCOL.PERIOD_EVENT_DATA_ACK, new RecvFunc(CMainMenuListener.on_period_event_data_ack));
		register_function(PROTOCOL.OPEN_CREDITCARD_PACK_ACK, new RecvFunc(on_open_starcard_ack));
	}
	
	/// <summary>
	/// set_visible_all(false) has to run before the main menu is shown, or it would hide the menu
	/// again. enter_ui then rebuilds the menu's contents.
	/// </summary>
	public static void exit_itemshop()
	{
		CUIManager.get_uimanager().set_visible_all(false);
		CUIManager.get_uimanager().set_visible(UISTATE.MAIN_MENU, true);
		CUIManager.get_uimanager().get_object(UISTATE.MAIN_MENU).GetComponent<CMainMenuUI>().enter_ui();
	}
	
	public static void on_shop_cooltime_info_ack(Dictionary<byte, object> data)
	{
		CPacketParser parser = CPacketParser.create(data);
		CItemShopChar.on_recv_cooltime_info(parser);
		parser.destroy();
	}
	
	/// <summary>
	/// The payload is ignored: the ack alone starts the posting cooltime, passed as 1.
	/// </summary>
	private void on_post_to_band_ack(Dictionary<byte, object> data)
	{
		CSingleton<CUserManager>.Instance.Owner.update_posting_cooltime(1);
	}
	
	/// <summary>
	/// Pop order is result, then on success money, category byte and extension data.
	/// NOT_ENOUGH_STAR opens the charge-star prompt, OVER_MAX_LIMIT is only logged, and other codes
	/// do nothing except free the parser.
	/// </summary>
	public static void on_inventory_extension_ack(Dictionary<byte, object> data)
	{
		CPacketParser parser = CPacketParser.create(data);
		ERROR_CODE result = (ERROR_CODE)(int)parser.pop();
		switch (result) {
		case ERROR_CODE.SUCCESS:
			// This update reads the new star balance straight from the parser, so it must come
			// before the category byte.
			CSingleton<CUserManager>.Instance.Owner.update_starmoney(parser);
			CUserinfoBarUI.force_refresh();
			ITEM_CATEGORY category = (ITEM_CATEGORY)(byte)parser.pop();
			CSingleton<CUserManager>.Instance.Owner.Inventory.ext_manager.pop(parser);
			refresh_inventory_count(category);
			// Reports the inventory purchase to the analytics manager under the key text stored in
			// the reference data.
			CSingleton<ADBrixManager>.Instance.buy(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["ADBRIX_BUY_INVEN"].text_format);
			break;
		case ERROR_CODE.NOT_ENOUGH_STAR:
			CMessageBoxUtil.show_charge_star();
			break;
		case ERROR_CODE.OVER_MAX_LIMIT:
			Debug.Log(result.ToString());
			break;
		}
		parser.destroy();
	}
	
	/// <summary>
	/// Redraws only the screens that are open at the moment. Categories other than CHARACTER and
	/// JEWEL need no redraw here.
	/// </summary>
	private static void refresh_inventory_count ( ITEM_CATEGORY category )
	{
		switch( category )
		{
		case ITEM_CATEGORY.CHARACTER:
			if( CUIManager.get_uimanager().get_object(UISTATE.MYROOM_CHARINVEN).activeSelf == true )
			{
				CCharacterListUI.enter();
			}
			break;
		case ITEM_CATEGORY.JEWEL:
			if( CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).activeSelf == true )
			{
				CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).GetComponent<CMyroomDiceUI>().refresh_user_jewels();
			}
			if( CUIManager.get_uimanager().get_object(UISTATE.JEWELLIST_IN_MAKE_SHOP).activeSelf == true )
			{
				CUserJewelListInMakeJewelUI.enter();
			}
			break;
		}
	}
	
	/// <summary>
	/// The first byte selects the sub-handler, which pops the rest of the payload from the same
	/// parser. Only this method destroys the parser, so sub-handlers must not.
	/// </summary>
	public static void on_dice_jewel_behaviour_ack(Dictionary<byte, object> data)
	{
		CPacketParser parser = CPacketParser.create(data);
		DICE_JEWEL_BEHAVIOUR type = (DICE_JEWEL_BEHAVIOUR)(byte)parser.pop();
		switch (type) {
		case DICE_JEWEL_BEHAVIOUR.SAVE_JEWEL_SLOTS:
			on_save_dice_jewel_slots_ack(parser);
			break;
		case DICE_JEWEL_BEHAVIOUR.DELETE_JEWEL_IN_SLOT:
			on_delete_jewel_in_slot(parser);
			CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).GetComponent<CMyroomDiceUI>().on_succeeded_remove_jewel();
			break;
		case DICE_JEWEL_BEHAVIOUR.MOVE_JEWEL_TO_INVEN:
			on_move_jewel_to_inven(parser);
			CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).GetComponent<CMyroomDiceUI>().on_succeeded_remove_jewel();
			break;
		case DICE_JEWEL_BEHAVIOUR.GACHA_JEWEL_STUFFS:
		// Gacha and make-stuff replies share a layout: money, obtained ids, then the current stuff
		// stacks.
		case DICE_JEWEL_BEHAVIOUR.MAKE_STUFF:
			List<RefItem> obtains = on_gacha_jewel_stuffs_ack(parser);
			CUIManager.get_uimanager().get_object(UISTATE.POPUP_JEWEL_STUFF_GACHA).GetComponent<CPopupJewelStuffGacha>().show_result(obtains);
			break;
		case DICE_JEWEL_BEHAVIOUR.MAKE_JEWEL:
		case DICE_JEWEL_BEHAVIOUR.COOKING_JEWEL:
			on_make_jewel_ack(parser);
			break;
		case DICE_JEWEL_BEHAVIOUR.BREAKDOWN_JEWEL:
			// Unsaved slot edits are rolled back before the breakdown result changes the
			// inventory.
			CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).GetComponent<CMyroomDiceUI>().restore_not_saved_jewel_slots();
			on_breakdown_jewel_ack(parser);
			break;
		case DICE_JEWEL_BEHAVIOUR.DICE_LEVELUP:
			on_dicelevelup_ack(parser);
			break;
		case DICE_JEWEL_BEHAVIOUR.SELL_JEWEL:
			on_sell_jewel(parser);
			break;
		case DICE_JEWEL_BEHAVIOUR.JEWEL_INVENTORY_IS_FULL:
			Debug.Log("Inventory is full!");
			break;
		}
		parser.destroy();
	}
	
	/// <summary>
	/// Pop order is jewel idx, new stack quantity, currency byte, new balance. For example,
	/// quantity 2 sets the stack to 2, while 0 removes the jewel from the inventory (dice index 0).
	/// </summary>
	private static void on_sell_jewel(CPacketParser parser)
	{
		long jewel_idx = (long)parser.pop();
		short quantity = (short)parser.pop();
		CURRENCY_TYPE currency = (CURRENCY_TYPE)(byte)parser.pop();
		long total_money = (long)parser.pop();
		CUser owner = CSingleton<CUserManager>.Instance.Owner;
		if( quantity > 0 )
		{
			CJewel jewel = owner.find_jewel(jewel_idx);
			jewel.overwrite_quantity(quantity);
		}
		else
		{
			owner.remove_jewel(0, jewel_idx);
		}
		GameObject make_jewel_ui = CUIManager.get_uimanager().get_object(UISTATE.MAKE_JEWEL_UI);
		CUserJewelListInMakeJewelUI jewel_list = make_jewel_ui.GetComponent<CMakeJewelUI>().GetComponent<CUserJewelListInMakeJewelUI>();
		jewel_list.refresh();

		// The balance is a total, not a delta. Currencies other than GAME_MONEY and STAR leave the
		// money untouched.
		switch (currency)
		{
		case CURRENCY_TYPE.GAME_MONEY:
			owner.update_gamemoney(total_money);
			break;
		case CURRENCY_TYPE.STAR:
			owner.update_starmoney(total_money);
			break;
		}
		CUserinfoBarUI.force_refresh();
	}
	
	/// <summary>
	/// Pop order is new game money total, user dice idx, then the new level, which replaces the old
	/// one.
	/// </summary>
	private static void on_dicelevelup_ack(CPacketParser parser)
	{
		long gamemoney = (long)parser.pop();
		long userdice_idx = (long)parser.pop();
		short dice_level = (short)parser.pop();
		CUser owner = CSingleton<CUserManager>.Instance.Owner;
		owner.update_gamemoney(gamemoney);
		owner.find_dice(userdice_idx).update_level(dice_level);
		CMyroomDiceUI.refresh_current_dice();
		
		CUserinfoBarUI.force_refresh();
	}
	
	/// <summary>
	/// On failure nothing further is read. JEWEL_ERR_OVER_MAX_QUANTITY is logged as a warning, and
	/// other codes return silently.
	/// </summary>
	private static void on_breakdown_jewel_ack(CPacketParser parser)
	{
		ERROR_CODE result = (ERROR_CODE)(int)parser.pop();
		if( result != ERROR_CODE.SUCCESS )
		{
			switch( result )
			{
			case ERROR_CODE.JEWEL_ERR_OVER_MAX_QUANTITY:
				Debug.Log ("[WARNING] " + result.ToString());
				break;
			}
			return;
		}
		
		CUser owner = CSingleton<CUserManager>.Instance.Owner;
		// The stuff granted by the breakdown: its ref id, the inventory row, the row's new total
		// and the amount given this time, which feeds the result popup.
		short stuff_refitem_id = (short)parser.pop();
		long new_inven_item_idx = (long)parser.pop();
		int new_inven_item_quantity = (int)parser.pop();
		short given_quantity = (short)parser.pop();
		
		update_stuff_quantity(owner, new_inven_item_idx, new_inven_item_quantity, stuff_refitem_id);
		
		long breakdown_jewel_idx = (long)parser.pop();
		// The ref jewel is read before removal because after remove the inventory no longer holds
		// this index.
		RefJewel breakdown_refjewel = owner.jewel_inventory.get_item(breakdown_jewel_idx).refjewel;
		if (false == owner.jewel_inventory.remove(breakdown_jewel_idx))
		{
			Debug.LogError("Cannot remove jewel. " + breakdown_jewel_idx);
			return;
		}
		
		CMyroomDiceUI.refresh_current_dice();
		CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).GetComponent<CMyroomDiceUI>().on_succeeded_remove_jewel();
		
		RefItem refitem = CSingletonMonobehaviour<CGameReferences>.Instance.ref_items[stuff_refitem_id];
		CUIManager.get_uimanager().set_visible(UISTATE.BREAKDOWN_JEWEL_RESULT, true);
		CUIManager.get_uimanager().get_object(UISTATE.BREAKDOWN_JEWEL_RESULT).GetComponent<CBreakdownJewelResultUI>().refresh(breakdown_refjewel, refitem, given_quantity);
	}
	
	/// <summary>
	/// Layout: made-jewel count and records, then inventory-jewel count and records, then a recipe
	/// idx, which is absent only for GAME_RESULT_PRIZE_TO_MAILBOX. Counts are bytes, so each list
	/// holds at most 255 entries.
	/// </summary>
	public static void show_jewel_result(CPacketParser parser, bool from_coupon, MAKE_JEWEL_SUB_TYPE sub_type)
	{
		CUser owner = CSingleton<CUserManager>.Instance.Owner;
		
		byte make_result_jewel_count = (byte)parser.pop();
		List<CJewel> made_jewels = new List<CJewel>();
		for (byte i=0; i<make_result_jewel_count; ++i) {
			made_jewels.Add(CJewel.pop_jewelinfo(parser));
		}
		
		byte inven_jewel_count = (byte)parser.pop();
		List<CJewel> inven_jewels = new List<CJewel>();
		CJewel jewel = null;
		// Each received record is either added as new or overwrites the quantity of the stack
		// already held.
		for (byte i=0; i<inven_jewel_count; ++i) {
			jewel = CJewel.pop_jewelinfo(parser);
			if (false == owner.jewel_inventory.has_item(jewel.refjewel.idx)) {
				owner.add_jewel_to_inventory(jewel);
			} else {
				CJewel inven_jewel = owner.jewel_inventory.get_item(jewel.jewel_idx);
				inven_jewel.overwrite_quantity(jewel.quantity);
			}
		}
		
		RefJewelRecipe refjewelrecipe = null;
		if (MAKE_JEWEL_SUB_TYPE.GAME_RESULT_PRIZE_TO_MAILBOX != sub_type) {
			// The recipe idx is always popped to keep the parser aligned, but it is resolved only
			// when cooking, together with the stuff stacks that follow it.
			short recipe_idx = (short)parser.pop();
			if (MAKE_JEWEL_SUB_TYPE.COOKING == sub_type ) {
				refjewelrecipe = CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewelrecipe.Find(delegate(RefJewelRecipe obj) { return (recipe_idx == obj.idx); });
				update_stuffs(parser, owner);
			}
		}
		
		switch( sub_type )
		{
		case MAKE_JEWEL_SUB_TYPE.GACHA:
		case MAKE_JEWEL_SUB_TYPE.GAME_RESULT_PRIZE_TO_MAILBOX:
			CUIManager.get_uimanager().set_visible(UISTATE.JEWEL_GACHA_UI, false);
			CUIManager.get_uimanager().get_object(UISTATE.POPUP_GAME_MAIN_BAR).GetComponent<CUserinfoBarUI>().refresh();
			
			GACHA_RESULT_OPENNING_TYPE type = GACHA_RESULT_OPENNING_TYPE.JEWEL_GACHA;
			// Coupon results use the mailbox-coupon opening style instead of the gacha style.
			if( from_coupon == true )
			{
				type = GACHA_RESULT_OPENNING_TYPE.MAIL_BOX_COUPON;
			}
			CCharacterGachaResultUI.enter( made_jewels, type );
			break;
		case MAKE_JEWEL_SUB_TYPE.COOKING:
			// Cooking shows only the first made jewel, so the reply must carry at least one.
			CMakeJewelResultUI.show( made_jewels[0], refjewelrecipe );
			break;
		}
	}
	
	/// <summary>
	/// The sub-type byte comes before the result code. On success the currency byte and new balance
	/// come next, then the show_jewel_result layout. The parser is freed by the dispatcher, not
	/// here.
	/// </summary>
	private static void on_make_jewel_ack(CPacketParser parser)
	{
		MAKE_JEWEL_SUB_TYPE type = (MAKE_JEWEL_SUB_TYPE)(byte)parser.pop();
		ERROR_CODE result = (ERROR_CODE)(int)parser.pop();
		switch (result) {
		case ERROR_CODE.SUCCESS:
			CUser owner = CSingleton<CUserManager>.Instance.Owner;
			CURRENCY_TYPE currency = (CURRENCY_TYPE)(byte)parser.pop();
			long total_money = (long)parser.pop();
			if( currency == CURRENCY_TYPE.GAME_MONEY )
			{
				owner.update_gamemoney(total_money);
			}
			else if( currency == CURRENCY_TYPE.STAR )
			{
				owner.update_starmoney(total_money);
			}
			
			show_jewel_result(parser, false, type);
			break;
			
		// Failure codes open the matching prompt. Any other code is ignored.
		case ERROR_CODE.NOT_ENOUGH_INVENTORY_SLOT:
			CMessageBoxUtil.show_inventory_extension(ITEM_CATEGORY.JEWEL);
			break;
		case ERROR_CODE.NOT_ENOUGH_MONEY:
			CMessageBoxUtil.show_charge_gamemoney();
			break;
		case ERROR_CODE.NOT_ENOUGH_STAR:
			CMessageBoxUtil.show_charge_star();
			break;
		}
	}
	
	/// <summary>
	/// Reads a byte count, then (jewel inventory idx, new quantity) pairs. For example, a stack
	/// overwritten from 1 to 0 is removed from the owner.
	/// </summary>
	private static void update_stuffs(CPacketParser parser, CUser owner)
	{
		byte inven_stuff_count = (byte)parser.pop();
		for (byte i=0; i<inven_stuff_count; ++i) {
			long jewel_inven_idx = (long)parser.pop();
			short temp_quantity = (short)parser.pop();
			
			CJewel jewel = owner.jewel_inventory.get_item(jewel_inven_idx);
			jewel.overwrite_quantity(temp_quantity);
			
			if (jewel.quantity <= 0) {
				owner.remove_jewel(0, jewel_inven_idx);
			}
		}
	}
	
	/// <summary>
	/// Applies a server total to a stuff item. An unknown row is created with that quantity, a
	/// total of 0 or less removes the row, and any other total overwrites it. The jewel copy is
	/// then synced, and the RefStuff whose idx equals the item's ref id is returned.
	/// </summary>
	private static RefStuff update_stuff_quantity(CUser owner, long item_idx, int quantity, short refitem_id)
	{
		CItem item = owner.Inventory.find_item_by_dbid(item_idx);
		if (null == item)
		{
			item = new CItem(item_idx, quantity, refitem_id, TimeSpan.MinValue);
			owner.Inventory.add(item);
		}
		else if (quantity <= 0)
		{
			owner.Inventory.remove(item_idx);
		}
		else
		{
			item.overwrite_quantity(quantity);
		}
		sync_stuff_jewel(owner, item_idx, quantity);

		return CSingletonMonobehaviour<CGameReferences>.Instance.ref_stuffs.Find(delegate(RefStuff obj) { return (obj.idx == item.Refitem.id); });
	}

	// a stuff is also a jewel of the inventory (what recipes count): its stack takes the new quantity
	private static void sync_stuff_jewel(CUser owner, long item_idx, int quantity)
	{
		CJewel stuff = owner.jewel_inventory.get_item(item_idx);
		if (stuff != null)
		{
			stuff.overwrite_quantity((short)quantity);
		}
	}

	/// <summary>
	/// Money comes first, read by update_user_money from the parser. Then a byte count of obtained
	/// ref item ids follows, each resolved through ref_items. The list is returned so the caller
	/// can show it in the gacha popup.
	/// </summary>
	public static List<RefItem> on_gacha_jewel_stuffs_ack(CPacketParser parser)
	{
		CSingleton<CUserManager>.Instance.Owner.update_user_money(parser);

		List<RefItem> obtained_itemlist = new List<RefItem>();
		byte obtained_count = (byte)parser.pop();
		for (byte i=0; i<obtained_count; ++i) {
			short refitem_id = (short)parser.pop();
			obtained_itemlist.Add(CSingletonMonobehaviour<CGameReferences>.Instance.ref_items[refitem_id]);
		}

		CUser owner = CSingleton<CUserManager>.Instance.Owner;
		// The current stuff stacks that follow are totals: a known row is overwritten, an unknown
		// one is added with TimeSpan.MinValue, and each is mirrored into the jewel inventory.
		byte current_count = (byte)parser.pop();
		for (byte i=0; i<current_count; ++i)
		{
			long item_idx = (long)parser.pop();
			int temp_quantity = (int)parser.pop();
			short refitem_id = (short)parser.pop();
			CItem owner_item = owner.Inventory.find_item_by_dbid(item_idx);
			if( owner_item != null )
			{
				owner_item.overwrite_quantity( temp_quantity );
			}
			else
			{
				owner.Inventory.add(new CItem (item_idx, temp_quantity, refitem_id, TimeSpan.MinValue));
			}
			sync_stuff_jewel(owner, item_idx, temp_quantity);
		}

		return obtained_itemlist;
	}

	/// <summary>
	/// This reply carries no fields. The dispatcher still destroys the parser.
	/// </summary>
	private static void on_save_dice_jewel_slots_ack(CPacketParser parser)
	{
		CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).GetComponent<CMyroomDiceUI>().on_succeeded_slot_save();
	}
	
	/// <summary>
	/// Pop order is dice idx, jewel idx, new game money total. The jewel is taken off that dice,
	/// and the dice view is redrawn.
	/// </summary>
	private static void on_delete_jewel_in_slot(CPacketParser parser)
	{
		long user_dice_idx = (long)parser.pop();
		long jewel_idx = (long)parser.pop();
		long gamemoney = (long)parser.pop();
		
		CSingleton<CUserManager>.Instance.Owner.update_gamemoney(gamemoney);
		CUserinfoBarUI.force_refresh();
		
		CSingleton<CUserManager>.Instance.Owner.remove_jewel(user_dice_idx, jewel_idx);
		CMyroomDiceUI.refresh_current_dice();
	}
	
	/// <summary>
	/// Pop order is item idx, dice idx, new star total. The jewel goes back to the inventory before
	/// the dice view is redrawn.
	/// </summary>
	private static void on_move_jewel_to_inven(CPacketParser parser)
	{
		long counted_item_idx = (long)parser.pop();
		long user_dice_idx = (long)parser.pop();
		long star_money = (long)parser.pop();
		
		CSingleton<CUserManager>.Instance.Owner.move_jewel_to_inventory(counted_item_idx, user_dice_idx);
		CMyroomDiceUI.refresh_current_dice();
		CSingleton<CUserManager>.Instance.Owner.update_starmoney(star_money);
		CUserinfoBarUI.force_refresh();
	}

	private void on_exit_itemshop_ack(Dictionary<byte, object> data)
	{
		// The screen switch runs as the fade callback, once the fade has begun, not straight away.
		CUIManager.get_uimanager().begin_fade(()=> { exit_itemshop(); } );
	}

	/// <summary>
	/// On failure the parser is freed and nothing is shown. On success the opened pack item is
	/// removed from the inventory.
	/// </summary>
	public static void on_open_starcard_ack(Dictionary<byte, object> data)
	{
		CPacketParser parser = CPacketParser.create(data);
		ERROR_CODE result = (ERROR_CODE)(int)parser.pop();
		
		if( result != ERROR_CODE.SUCCESS )
		{
			parser.destroy();
			return;
		}
		
		CUser owner = CSingleton<CUserManager>.Instance.Owner;
		long idx_of_target_item = (long)parser.pop();
		owner.Inventory.remove(idx_of_target_item);

		// One count governs two runs: first that many item records, then that many credit-card
		// records, in that order.
		int count = (int)parser.pop();
		for( int i = 0; i < count; i++ )
		{
			owner.Inventory.add_one_item( parser );
		}

		List<CCreditCard> ccard_list = new List<CCreditCard>();
		for( int i = 0; i < count; i++ )
		{
			CCreditCard cc = CSingleton<CCreditCardUtil>.Instance.pop_creditcardinfo( parser );
			owner.add_creditcard(cc);
			ccard_list.Add( cc );
		}

		// All fields have been read by this point, so the parser is released before the UI work.
		parser.destroy();

		if( CUIManager.get_uimanager().get_object(UISTATE.SHOP_MAIN).activeSelf == true )
		{
			CSingleton<CUIStackManager>.Instance.push_to_hide( UISTATE.SHOP_MAIN );
		}
		if( CUIManager.get_uimanager().get_object(UISTATE.POINT_MARKET_PAGE).activeSelf == true )
		{
			CSingleton<CUIStackManager>.Instance.push_to_hide(UISTATE.POINT_MARKET_PAGE);
		}
		// Open shop pages and the main bar are pushed onto the UI stack as hidden. The shop's
		// colliders are then switched off so touches stay on the card popup.
		CSingleton<CUIStackManager>.Instance.push_to_hide(UISTATE.POPUP_GAME_MAIN_BAR);
		
		CStarcardOpenedUI opened_starcard = CUIManager.get_uimanager().get_object(UISTATE.POPUP_INSHOP_STARCARD_SELECT).GetComponent<CStarcardOpenedUI>();
		CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INSHOP_STARCARD_SELECT,true);
		CUIManager.enable_children_collider(CUIManager.get_uimanager().get_object(UISTATE.SHOP_MAIN), false);
		opened_starcard.show(ccard_list);
	}

	/// <summary>
	/// Success layout is category, currency, spent amount, the three balance totals, quantity, the
	/// item record, and for dice only a jewel slot count. On failure, only SHOPERR_NOT_ENOUGH_MONEY
	/// carries a currency byte. Otherwise the GAME_MONEY default is passed on.
	/// </summary>
	public static void on_buyitem_ack(Dictionary<byte, object> data)
	{
		CPacketParser parser = CPacketParser.create(data);
		ERROR_CODE result = (ERROR_CODE)(int)parser.pop();
		CURRENCY_TYPE currency = CURRENCY_TYPE.GAME_MONEY;

		if( result == ERROR_CODE.SUCCESS )
		{
			ITEM_CATEGORY category = (ITEM_CATEGORY)(byte)parser.pop();
			currency = (CURRENCY_TYPE)(byte)parser.pop();
			long spent_money = (long)parser.pop();
			long star_money = (long)parser.pop();
			long game_money = (long)parser.pop();
			long game_point = (long)parser.pop();
			CUser local_user = CSingleton<CUserManager>.Instance.Owner;
			local_user.update_starmoney(star_money);
			local_user.update_gamemoney(game_money);
			local_user.update_game_point(game_point);
			int quantity = (int)parser.pop();
			CItem item = local_user.Inventory.add_one_item(parser);
			
			short jewel_slot_count = 0;
			if (category == ITEM_CATEGORY.DICE)
			{
				jewel_slot_count = (short)parser.pop();
			}

			// Freed once the last field is popped. Analytics and UI below use only local values.
			parser.destroy();

			record_buyitem_result_to_flurry(item, currency);
			record_buyitem_result_to_adbrix(item, currency);
			
			CSoundUtility.play("SHOP_BUY");
			switch (category) {
			case ITEM_CATEGORY.DICE:
				short level = 1;
				// A bought dice starts at level 1 with empty slots numbered from 1. For example, a
				// slot count of 3 adds slots 1, 2 and 3, each holding jewel 0.
				CUserDice dice = new CUserDice(level, item.ItemDBID, item.Refitem.id);
				for (byte i=1; i<=jewel_slot_count; ++i)
					dice.add_jewel_slot(i, 0);

				CSingleton<CUserManager>.Instance.Owner.add_dice(dice);
				CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).GetComponent<CMyroomDiceUI>().refresh_dice(item.Refitem);
				CUIManager.get_uimanager().get_object(UISTATE.DICE_ITEM_LIST).GetComponent<CDiceListUI>().show();
				break;
			case ITEM_CATEGORY.EMOTICON:
				CUIManager.get_uimanager().get_object(UISTATE.SHOP_EMOTICON).GetComponent<CItemShopEmoticon>().refresh_itemslots();
				CSingleton<ADBrixManager>.Instance.buy(item.Refitem.group_id);
				break;
			}
			
			CUserinfoBarUI.force_refresh();
		}
		else
		{
			if (result == ERROR_CODE.SHOPERR_NOT_ENOUGH_MONEY) {
				currency = (CURRENCY_TYPE)(byte)parser.pop();
			}
			show_failed_to_purchase(result, currency);
			parser.destroy();
		}
	}

	/// <summary>
	/// Point purchases log the heart-shop event, and the parameter names depend on category.
	/// Categories other than character or dice keep the GameMoney pair. Other currencies log a
	/// per-category event with available_price under the Star parameter, and the id stays none for
	/// categories not listed.
	/// </summary>
	private static void record_buyitem_result_to_flurry(CItem bought_item, CURRENCY_TYPE currency)
	{
		string bought_name = bought_item.Refitem.item_name;
			string bought_price = string.Empty;
		
		if( currency == CURRENCY_TYPE.GAME_POINT )
		{
			bought_price = bought_item.Refitem.sell_by_point.ToString();
			FlurryEvent.purchase_heart_shop_param name_param = FlurryEvent.purchase_heart_shop_param.GameMoney;
			FlurryEvent.purchase_heart_shop_param price_param = FlurryEvent.purchase_heart_shop_param.HeartForGameMoney;
			switch (bought_item.Refitem.category) {
			case ITEM_CATEGORY.CHARACTER:
				name_param = FlurryEvent.purchase_heart_shop_param.CharacterName;
				price_param = FlurryEvent.purchase_heart_shop_param.HeartForCharacter;
				break;
			case ITEM_CATEGORY.DICE:
				name_param = FlurryEvent.purchase_heart_shop_param.DiceName;
				price_param = FlurryEvent.purchase_heart_shop_param.HeartForDice;
				break;
			}
			
			CSingleton<FlurryManager>.Instance.add_param(name_param.ToString(), bought_name);
			CSingleton<FlurryManager>.Instance.add_param(price_param.ToString(), bought_price);
			CSingleton<FlurryManager>.Instance.log_event(FlurryEvent.EVENT_ID.purchase_heart_shop.ToString());
		}
		else
		{
			bought_price = bought_item.Refitem.available_price.ToString();
			FlurryEvent.EVENT_ID event_id = FlurryEvent.EVENT_ID.none;
			switch (bought_item.Refitem.category) {
			case ITEM_CATEGORY.CHARACTER:
				event_id = FlurryEvent.EVENT_ID.buy_character;
				break;
			case ITEM_CATEGORY.DICE:
				event_id = FlurryEvent.EVENT_ID.buy_dice;
				break;
			case ITEM_CATEGORY.CREDITCARD_PACK:
				event_id = FlurryEvent.EVENT_ID.buy_star_card;
				break;
			}
			
			CSingleton<FlurryManager>.Instance.add_param(FlurryEvent.buy_common_param.Name.ToString(), bought_name);
			CSingleton<FlurryManager>.Instance.add_param(FlurryEvent.buy_common_param.Star.ToString(), bought_price);
			CSingleton<FlurryManager>.Instance.log_event(event_id.ToString());
		}
	}
	
	/// <summary>
	/// The key defaults to the item's group id. Only dice bought with STAR or GAME_MONEY get the
	/// group id formatted into the matching reference text template.
	/// </summary>
	private static void record_buyitem_result_to_adbrix(CItem item, CURRENCY_TYPE currency)
	{
		string event_key = item.Refitem.group_id;
		ITEM_CATEGORY type = item.Refitem.category;
		
		switch(type)
		{
		case ITEM_CATEGORY.CHARACTER:
			break;
		case ITEM_CATEGORY.DICE:
			if (currency == CURRENCY_TYPE.STAR) 
			{
				event_key = string.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["ADBRIX_BUY_STAR"].text_format, item.Refitem.group_id);
			}
			else if( currency == CURRENCY_TYPE.GAME_MONEY )
			{
				event_key = string.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["ADBRIX_BUY_COIN"].text_format, item.Refitem.group_id);
			}
			break;
		case ITEM_CATEGORY.CREDITCARD:
			break;
		}
		
		CSingleton<ADBrixManager>.Instance.buy(event_key);
	}
	
	/// <summary>
	/// Shop colliders are switched off first, behind whatever message follows. Only
	/// CREDITERR_OVER_COUNT turns them back on, before showing the star-card inventory-full popup.
	/// Unlisted codes get the generic unknown-error text.
	/// </summary>
	public static void show_failed_to_purchase(ERROR_CODE error_code, CURRENCY_TYPE currency)
	{
		CUIManager.enable_children_collider(CUIManager.get_uimanager().get_object(UISTATE.SHOP_MAIN), false);
		switch (error_code)
		{
		case ERROR_CODE.SHOPERR_INVALID_ITEM:
			CMessageBoxOneButton.show_msgbox(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["SHOP_INVALID_ITEM"].text_format);
			break;
		case ERROR_CODE.SHOPERR_CANNOT_PURCHASE_THIS_ITEM:
			CMessageBoxOneButton.show_msgbox(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["SHOP_CANNOT_PURCHASE_THIS_ITEM"].text_format);
			break;
		case ERROR_CODE.SHOPERR_NOT_ENOUGH_MONEY:
			show_notenough_money_popup(currency);
			break;
		case ERROR_CODE.SHOPERR_ALREADY_HAVE_ITEM:
			CMessageBoxOneButton.show_msgbox(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["SHOP_ALREADY_HAVE_ITEM"].text_format);
			break;
		case ERROR_CODE.CREDITERR_OVER_COUNT:
			CUIManager.enable_children_collider(CUIManager.get_uimanager().get_object(UISTATE.SHOP_MAIN), true);
			CUIManager.get_uimanager().set_visible(UISTATE.POPUP_STARCARD_INVENTORY_FULL,true);
			break;

		default:
			CMessageBoxOneButton.show_msgbox(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["SHOP_UNKNOWN_ERROR"].text_format);
			break;
		}
	}
	
	/// <summary>
	/// Each currency opens its own charge prompt or popup. Any other currency shows nothing.
	/// </summary>
	private static void show_notenough_money_popup(CURRENCY_TYPE currency)
	{
		switch(currency)
		{
		case CURRENCY_TYPE.STAR:
			CMessageBoxUtil.show_charge_star();
			break;
		case CURRENCY_TYPE.GAME_MONEY:
			CMessageBoxUtil.show_charge_gamemoney ();
			break;
		case CURRENCY_TYPE.GAME_POINT:
			CUIManager.get_uimanager().set_visible(UISTATE.POPUP_NOT_ENOUGH_GAME_POINT, true);
			break;
		}
	}
	
	/// <summary>
	/// A result code of 0 means success, and any other value leads to the failure popup. The
	/// success fields must be popped in this exact order even where a value goes unused.
	/// </summary>
	public static void on_verify_receipt_ack(Dictionary<byte, object> data)
	{
		CPacketParser verifier = CPacketParser.create(data);
		int result_code = (int)verifier.pop();
		if (result_code != 0)
		{
			show_purchase_failed(result_code);
			verifier.destroy();
			return;
		}
		
		int add_star = (int)verifier.pop();
		long remain_star = (long)verifier.pop();
		float remain_vip_point = (float)verifier.pop();
		short prev_grade = (short)verifier.pop();
		short cur_grade = (short)verifier.pop();
		long vippoint = (long)verifier.pop();
		short extension_inventory = (short)verifier.pop();
		int purchased_count = (int)verifier.pop();
		
		// The receipt's inventory extension count replaces the current count for the CHARACTER
		// category.
		CSingleton<CUserManager>.Instance.Owner.Inventory.ext_manager.overwrite_current(ITEM_CATEGORY.CHARACTER, extension_inventory);
		CSingleton<CUserManager>.Instance.Owner.update_starmoney(remain_star);
		CSingleton<CUserManager>.Instance.Owner.update_vippoint(vippoint);
		CUserinfoBarUI.force_refresh();
		
		CSingleton<CUserManager>.Instance.Owner.update_purchased_count(purchased_count);
		// While pending purchases remain, the next consume request is sent and the method returns
		// before the completion popup.
		if (CSingleton<CUserManager>.Instance.Owner.has_remain_purchase_list())
		{
			CSingleton<CUserManager>.Instance.Owner.send_consume_req();
			return;
		}
		show_purchase_completed(add_star, prev_grade, cur_grade);
	}
	
	/// <summary>
	/// The OK listener is set before the box opens. Pressing OK closes the box, shows the VIP
	/// level-up popup when the new grade is not 0, and refreshes the star-charge UI.
	/// </summary>
	private static void show_purchase_completed(long star, short prev_vip_grade, short new_vip_grade)
	{
		CUIManager.get_uimanager().get_object(UISTATE.MESSAGEBOX_ONEBUTTON).GetComponent<CMessageBoxOneButton>().set_ok_listener(() => {
			CUIManager.get_uimanager().set_visible(UISTATE.MESSAGEBOX_ONEBUTTON, false);
			if (new_vip_grade != 0)
			{
				CUIManager.get_uimanager().set_visible(UISTATE.LEVELUP_VIP, true);
				CUIManager.get_uimanager().get_object(UISTATE.LEVELUP_VIP).GetComponent<CLevelupPopupUI>().refresh_vip_level(prev_vip_grade, new_vip_grade);
			}
			CUIManager.get_uimanager().get_object(UISTATE.POPUP_STAR_CHARGE_01).GetComponent<CChargeStarUI>().refresh();
		});
		CMessageBoxOneButton.show_msgbox(string.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_RECEIVED_STAR"].text_format, star));
	}
	
	/// <summary>
	/// The error code is not shown to the player. Pressing OK closes the box and quits the game
	/// through CGameUtility.quit.
	/// </summary>
	private static void show_purchase_failed(int error_code)
	{
		CUIManager.get_uimanager().get_object(UISTATE.MESSAGEBOX_ONEBUTTON).GetComponent<CMessageBoxOneButton>().set_ok_listener(() => {
			CUIManager.get_uimanager().set_visible(UISTATE.MESSAGEBOX_ONEBUTTON, false);
			CGameUtility.quit();
		});
		CMessageBoxOneButton.show_msgbox(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["POPUP_PAYMENT_FAIL"].text_format);
	}
}
