/*
 * Shows a popup message whose text is looked up in the reference text table by the given id.
 */
using UnityEngine;


public class CIngameStatusPopup : MonoBehaviour
{
	private UILabel text_ui;


	void Awake()
	{
		text_ui = CGameUtility.find_in( this.gameObject, "text_message" ).GetComponent<UILabel>();
	}


	public void show( string text_id )
	{
		text_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[text_id].text_format;
	}
}
