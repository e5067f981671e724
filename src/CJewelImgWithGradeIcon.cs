/*
 * Adds a jewel image component and a grade icon component to this object on Awake and refreshes
 * both from the same RefJewel.
 */
using MarbleGameServer.ReferenceData;
using UnityEngine;

public class CJewelImgWithGradeIcon : MonoBehaviour
{
	CJewelImgUI img_ui;
	CJewelGradeUI grade_ui;
	
	void Awake()
	{
		img_ui = this.gameObject.AddComponent<CJewelImgUI>();
		grade_ui = this.gameObject.AddComponent<CJewelGradeUI>();
	}
	
	public void refresh(RefJewel refjewel)
	{
		img_ui.refresh(refjewel);
		grade_ui.refresh(refjewel);
	}
}
