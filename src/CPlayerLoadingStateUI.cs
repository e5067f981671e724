/*
 * Switches a player's loading indicator between two texts that Awake finds by name. loading_now
 * shows the loading text, completed swaps to the ready text, and hide turns off both plus the
 * background. Neither show method turns the background back on after hide.
 */
using UnityEngine;

public class CPlayerLoadingStateUI : MonoBehaviour 
{
    GameObject loading_text;
    GameObject ready_text;
    GameObject bg;
    
    // Use this for initialization
	void Awake () 
    {
        bg = CGameUtility.find_in(this.gameObject, "ready_bg");
        loading_text = CGameUtility.find_in(this.gameObject, "ready_txt01");
        ready_text = CGameUtility.find_in(this.gameObject, "ready_txt02");
	}

    public void completed()
    {
        NGUITools.SetActive(loading_text, false);
        NGUITools.SetActive(ready_text, true);
    }
	
    public void loading_now()
    {
        NGUITools.SetActive(loading_text, true);
        NGUITools.SetActive(ready_text, false);
    }

    public void hide()
    {
        NGUITools.SetActive(loading_text, false);
        NGUITools.SetActive(ready_text, false);
        NGUITools.SetActive(bg, false);
    }
}
