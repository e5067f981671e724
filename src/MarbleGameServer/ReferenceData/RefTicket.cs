/*
 * Parses a charge row and works out how much it gives: quantity adds a percentage bonus to
 * original_quantity. Market product ids are optional columns. The constructor adds one for each
 * MARKET_ID whose name is a key of the row, so product_id may hold fewer markets than the enum
 * lists.
 */
using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A charge: hearts or game money bought with stars, or stars bought with cash.
    // product_id holds an attribute per market that sells it (named after the MARKET_ID).
    public class RefTicket
    {
        public RefTicket(Dictionary<string, string> param)
        {
            this.id = short.Parse(param["id"]);
            this.type = (TICKET_TYPE)Enum.Parse(typeof(TICKET_TYPE), param["type"]);
            this.text = param["text"];
            this.resource = param["resource"];
            this.atlas_name = param["atlas_name"];
            this.original_quantity = int.Parse(param["original_quantity"]);
            this.sale_percentage = float.Parse(param["sale_percentage"]);
            this.buy_star = int.Parse(param["buy_star"]);
            this.buy_cash = float.Parse(param["buy_cash"]);
            this.product_id = new Dictionary<MARKET_ID, string>();
            foreach (MARKET_ID market in Enum.GetValues(typeof(MARKET_ID)))
            {
                // The column is looked up by market.ToString(), the member's name. The row must
                // use that name as its key, or the market is skipped without an error.
                if (param.ContainsKey(market.ToString()))
                {
                    this.product_id.Add(market, param[market.ToString()]);
                }
            }
        }

        public short id { get; private set; }
        public TICKET_TYPE type { get; private set; }
        public string text { get; private set; }
        public string resource { get; private set; }
        public string atlas_name { get; private set; }
        public int original_quantity { get; private set; }
        public float sale_percentage { get; private set; } // bonus on original_quantity, percent
        public int buy_star { get; private set; }   // price of hearts and game money
        public float buy_cash { get; private set; } // price of stars
        public Dictionary<MARKET_ID, string> product_id { get; private set; }

        public int bonus_quantity
        {
            // The product is computed as a float and then cast, which truncates toward zero. For
            // example, 100 * 15 / 100 gives 15, while 7 * 15 / 100 = 1.05 gives 1.
            get { return (int)(original_quantity * sale_percentage / 100); }
        }

        public int quantity
        {
            // For example, original_quantity 100 and sale_percentage 15 give 100 + 15 = 115.
            get { return original_quantity + bonus_quantity; }
        }

        /// <summary>
        /// Returns the star price widened to long. buy_cash plays no part in this result.
        /// </summary>
        public long get_price()
        {
            return buy_star;
        }

        /// <summary>
        /// Returns the cash price as the float it was parsed into, with no rounding.
        /// </summary>
        public float get_price_float()
        {
            return buy_cash;
        }
    }
}
