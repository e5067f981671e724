/*
 * Maps a recipe category to the text code of its tab. The category must be a
 * RefJewelRecipe.CATEGORY member name, where only sapphire exists, or a number that Enum.Parse
 * accepts.
 */
using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A tab of the recipe list.
    public class RefJewelRecipeMenu
    {
        public RefJewelRecipeMenu(Dictionary<string, string> param)
        {
            this.category = (RefJewelRecipe.CATEGORY)Enum.Parse(typeof(RefJewelRecipe.CATEGORY), param["category"]);
            this.textcode = param["textcode"];
        }

        public RefJewelRecipe.CATEGORY category { get; private set; }
        public string textcode { get; private set; }
    }
}
