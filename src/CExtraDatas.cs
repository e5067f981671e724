/*
 * Holds global settings received from the server, such as costs, mail and inventory limits,
 * currency types and action card prices, read from a packet in a fixed order.
 */
using UnityEngine;
using System.Collections.Generic;


public static class CExtraDatas
{
	public static CURRENCY_TYPE cost_currency_type;
	public static long cost_stuff_gacha;
	public static int mail_count_max;
	public static int friend_battle_mail_count_max;
	public static float character_stat_max;
	public static int inventory_extension_count;
	public static CURRENCY_TYPE game_reward_currency_type;
    public static int cost_jewel_return_to_inven;
	public static List<long> actioncard_prices = new List<long>();

	public static void pop(CPacketParser parser)
	{
		// The reads must follow the packet's field order, and each currency value is cast through
		// byte before it becomes the enum.
		cost_currency_type = (CURRENCY_TYPE)(byte)parser.pop();
		cost_stuff_gacha = parser.pop ();
		mail_count_max = parser.pop ();
		character_stat_max = parser.pop ();
		inventory_extension_count = parser.pop ();
		game_reward_currency_type= (CURRENCY_TYPE)(byte)parser.pop();
        cost_jewel_return_to_inven = parser.pop();
		friend_battle_mail_count_max = parser.pop ();
	}

	public static void set_actioncard_price(long price1, long price2)
	{
		// The list is replaced, so after this call it holds exactly two prices.
		actioncard_prices.Clear ();
		actioncard_prices.Add (price1);
		actioncard_prices.Add (price2);
	}

}
