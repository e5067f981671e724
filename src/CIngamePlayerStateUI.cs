/*
 * Shows one line of status text from the reference text table, chosen by a system message's
 * status_text_code, either as stored or with a turn count inserted.
 */
using UnityEngine;
using MarbleGameServer;
using MarbleGameServer.ReferenceData;


public class CIngamePlayerStateUI : MonoBehaviour
{
	private UILabel text_ui;


	void Awake()
	{
		text_ui = CGameUtility.find_in( this.gameObject, "text_01" ).GetComponent<UILabel>();
	}

	public void set_remain_turn( RefSystemMsg refsystem_msg, byte turn )
	{
		// The stored text is used as a format string whose {0} receives the turn count.
		text_ui.text = string.Format( CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[refsystem_msg.status_text_code].text_format, turn );
	}


	public void set_status( RefSystemMsg refsystem_msg )
	{
		text_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[refsystem_msg.status_text_code].text_format;
	}
}
