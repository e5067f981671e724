/*
 * Parses a recipe row, looking up the output jewel and each stuff jewel by index in the game
 * references' jewel table. That table must be loaded before any recipe is built. The stuffs and
 * stuff_quantities fields are comma-separated, and position i in one list pairs with position i in
 * the other.
 */
using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // Makes a jewel from stuff jewels and stars; stuffs and stuff_quantities are lists of the same length.
    public class RefJewelRecipe
    {
        public enum CATEGORY : byte
        {
            sapphire,
        }

        public RefJewelRecipe(Dictionary<string, string> param)
        {
            Dictionary<short, RefJewel> jewels = CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewels;
            this.idx = short.Parse(param["idx"]);
            this.category = (CATEGORY)Enum.Parse(typeof(CATEGORY), param["category"]);
            this.recipe_name = param["recipe_name"];
            this.cost = int.Parse(param["cost"]);
            // If the jewel index is not in the table, the lookup throws KeyNotFoundException and
            // the recipe row fails to load.
            this.refjewel = jewels[short.Parse(param["jewel"])];
            this.ref_stuffs = new List<RefJewel>();
            // For example, "3,5" adds jewels 3 and 5 in that order. Spaces around a number are
            // allowed by short.Parse. An empty field splits into one empty string, which
            // short.Parse rejects.
            foreach (string stuff in param["stuffs"].Split(','))
            {
                this.ref_stuffs.Add(jewels[short.Parse(stuff)]);
            }
            this.stuff_quantity = new List<short>();
            // Quantities are filled separately from the stuffs, so quantity i goes with
            // ref_stuffs[i]. A field such as "2,1" means two of the first stuff and one of the
            // second.
            foreach (string quantity in param["stuff_quantities"].Split(','))
            {
                this.stuff_quantity.Add(short.Parse(quantity));
            }
        }

        public short idx { get; private set; }
        public CATEGORY category { get; private set; }
        public string recipe_name { get; private set; }
        public int cost { get; private set; } // stars
        public RefJewel refjewel { get; private set; }
        public List<RefJewel> ref_stuffs { get; private set; }
        public List<short> stuff_quantity { get; private set; }
    }
}
