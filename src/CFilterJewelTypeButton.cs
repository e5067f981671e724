/*
 * Forwards a touch on this object to the callback set by initialize, passing the stored recipe
 * category and this button. initialize must run before the first touch, and is_same lets a caller
 * find the button holding a given category.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CFilterJewelTypeButton : MonoBehaviour 
{
	public delegate void FuncTouch(RefJewelRecipe.CATEGORY category, GameObject button);
	RefJewelRecipe.CATEGORY category;

	FuncTouch callback = null;
	
	void Awake()
	{
		CGameUtility.add_button_event(this.gameObject, this.gameObject, "on_touch");
	}

	public void initialize(RefJewelRecipe.CATEGORY category, FuncTouch fn)
	{
		this.category = category;
		callback = fn;
	}

	void on_touch()
	{
		callback(category, this.gameObject);
	}

	public bool is_same(RefJewelRecipe.CATEGORY category)
	{
		return this.category == category;
	}
}
