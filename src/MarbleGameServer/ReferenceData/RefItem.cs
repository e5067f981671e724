/*
 * Parses a shop or inventory item row into typed fields and works out its price. The currency rule
 * tries stars first, then game money, then game points, and available_price returns the price in
 * that currency, using the discounted figure for stars. is_level_enough turns the user's account
 * experience into a level through the RefLevel table and compares it with level_limit. The
 * constructor needs every key it reads, so a row without one of them throws.
 */
using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // One thing the shop sells or the inventory holds: character, dice, emoticon, star-card pack, game money, jewel stuff.
    public class RefItem
    {
        public RefItem(Dictionary<string, string> param)
        {
            this.id = short.Parse(param["id"]);
            this.category = (ITEM_CATEGORY)Enum.Parse(typeof(ITEM_CATEGORY), param["category"]);
            this.group_id = param["group_id"];
            this.item_name = param["item_name"];
            this.item_detail = param["item_detail"];
            this.resource = param["resource"];
            this.level_limit = short.Parse(param["level_limit"]);
            this.duration = int.Parse(param["duration"]);
            this.buy_star = int.Parse(param["buy_star"]);
            this.discount_rate = int.Parse(param["discount_rate"]);
            this.buy_game_money = long.Parse(param["buy_game_money"]);
            this.buy_game_point = long.Parse(param["buy_game_point"]);
            this.bonus_game_money = long.Parse(param["bonus_game_money"]);
        }

        public short id { get; private set; }
        public ITEM_CATEGORY category { get; private set; }
        public string group_id { get; private set; }
        public string item_name { get; private set; }
        public string item_detail { get; private set; }
        public string resource { get; private set; }
        public short level_limit { get; private set; }
        public int duration { get; private set; }     // days, 0 for no limit
        public int buy_star { get; private set; }
        public int discount_rate { get; private set; } // percent off buy_star
        public long buy_game_money { get; private set; }
        public long buy_game_point { get; private set; }
        public long bonus_game_money { get; private set; }

        public int discountprice_star
        {
            // The math is done in int and truncates. For example, buy_star 150 with discount_rate
            // 15 gives 150 * 85 = 12750, and 12750 / 100 = 127, not 127.5.
            get { return buy_star * (100 - discount_rate) / 100; }
        }

        // the price in game points, as the point market shows it
        public long sell_by_point
        {
            get { return buy_game_point; }
        }

        // stars when the item has a star price, else game money, else game points
        public CURRENCY_TYPE available_currency_type
        {
            get
            {
                if (buy_star > 0)
                {
                    return CURRENCY_TYPE.STAR;
                }
                if (buy_game_money > 0)
                {
                    return CURRENCY_TYPE.GAME_MONEY;
                }
                return CURRENCY_TYPE.GAME_POINT;
            }
        }

        /// <summary>
        /// Follows available_currency_type. With buy_star 0 and buy_game_money 5000 it returns
        /// 5000. With both at 0 it returns buy_game_point, even when that is 0 too.
        /// </summary>
        public long available_price
        {
            get
            {
                // GAME_POINT, and any other value, falls through to the game point price below.
                switch (available_currency_type)
                {
                    case CURRENCY_TYPE.STAR:
                        return discountprice_star;
                    case CURRENCY_TYPE.GAME_MONEY:
                        return buy_game_money;
                }
                return buy_game_point;
            }
        }

        public bool is_level_enough(CUser user)
        {
            // This needs a level row whose exp is at or below the user's account_exp. Otherwise
            // RefLevel.find_level gives null and reading .level throws.
            return RefLevel.find_level(user.account_exp).level >= level_limit;
        }

        // one of a kind: a dice or an emoticon is owned once
        public bool available_purchase_duplication()
        {
            // Every other category may be bought again while the item is already owned.
            return category != ITEM_CATEGORY.DICE && category != ITEM_CATEGORY.EMOTICON;
        }
    }
}
