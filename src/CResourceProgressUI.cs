/*
 * Keeps one status line for resource loading and draws it as an immediate-mode GUI button;
 * gui_update must be called during an OnGUI pass.
 */
using UnityEngine;

public class CResourceProgressUI : MonoBehaviour
{
	string filename;
	string progress;
	string debug_msg;

	void Awake() 
	{
		filename	= string.Empty;
		debug_msg	= string.Empty;
	}
	
	public void gui_update()
	{
		GUI.Button( new Rect( Screen.width / 2  - 150, Screen.height - 115 , 300, 50 ), debug_msg );
	}
	
	public void set_current_progress( string filename, float progress, int current, int total_count, bool is_cached )
	{
		this.filename	= filename;
		// Progress becomes a three-digit percent; for example 0.075 gives "007".
		this.progress	= string.Format( "{0:D3}", (int)(progress * 100) );
		
		string state = "Downloading.........";
		
		if( is_cached ) 
			state = "Loading.";
			
		// The file name is right-aligned to 25 characters and the counts are padded, so 5 of 120
		// reads "005/120".
		debug_msg = string.Format( "{0} {1}% ({2:D3}/{3:D3}) \n{4}", this.filename.PadLeft( 25 ) , this.progress, current, total_count, state );
	}
	
	public void change_debug_msg( string msg )
	{
		debug_msg = msg;
	}
	
}
