/*
 * Forwards a touch on this object to the callback set by initialize, passing the stored jewel size
 * and this button. initialize must run before the first touch, as callback starts null.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CFilterJewelSizeButton : MonoBehaviour 
{
	public delegate void FuncTouch(RefJewel.JEWEL_SIZE jewel_size, GameObject button);
	RefJewel.JEWEL_SIZE jewel_size;

	FuncTouch callback = null;

	void Awake()
	{
		CGameUtility.add_button_event(this.gameObject, this.gameObject, "on_touch");
	}

	public void initialize(RefJewel.JEWEL_SIZE jewel_size, FuncTouch fn)
	{
		this.jewel_size = jewel_size;
		callback = fn;
	}

	void on_touch()
	{
		callback(jewel_size, this.gameObject);
	}
}
