/*
 * Shows the jewel a recipe makes, with its grade icon, name and cost. Awake adds the image
 * component, so refresh must come after it.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CMakeJewelContents : MonoBehaviour
{
    CJewelImgWithGradeIcon jewel_ui;
    UILabel cost_ui;
    UILabel name_ui;

	void Awake()
	{
        jewel_ui = CGameUtility.find_in(this.gameObject, 
                                        "jewel_01").AddComponent<CJewelImgWithGradeIcon>();
        cost_ui = CGameUtility.find_in(this.gameObject,
                                       "num_cost").GetComponent<UILabel>();
        name_ui = CGameUtility.find_in(this.gameObject,
                                       "Label_name").GetComponent<UILabel>();
	}
	
    public void refresh(RefJewelRecipe refjewel_recipe)
    {
        // The image and the name both come from the recipe's resulting jewel, while the cost comes
        // from the recipe itself.
        jewel_ui.refresh(refjewel_recipe.refjewel);
        cost_ui.text = CGameUtility.convert_to_comma(refjewel_recipe.cost);
        name_ui.text = refjewel_recipe.refjewel.name;
    }
}
