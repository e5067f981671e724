/*
 * Shows the player's own ranking entry outside the list. Awake caches the rank, score, name and
 * photo widgets and the crown, and adds a flag component. refresh writes the text fields, starts a
 * coroutine that loads the profile picture from its URL, and shows the crown only for rank "1".
 */
using UnityEngine;

public class CRankingSlotMeUI : MonoBehaviour
{
	UILabel					rank_ui;
	UILabel					score_ui;
	UILabel					name_ui;
	UITexture				profile_image_ui;

	GameObject				crown_img;

	CUserFlagUI flag_ui;
	
	void Awake()
	{
		rank_ui				= CGameUtility.find_in( gameObject, "num_grade" ).GetComponent<UILabel>();
		score_ui			= CGameUtility.find_in( gameObject, "num_gamemoney" ).GetComponent<UILabel>();
		name_ui				= CGameUtility.find_in( gameObject, "user_name" ).GetComponent<UILabel>();
		profile_image_ui	= CGameUtility.find_in( gameObject, "user_photo001" ).GetComponent<UITexture>();

		crown_img			= CGameUtility.find_in( gameObject, "img_crown" );
		
		flag_ui 			= gameObject.AddComponent<CUserFlagUI>();
	}

	public void refresh( CRankingSlotData data )
	{
		rank_ui.text = data.rank;
		score_ui.text = data.score_int.ToString();
		name_ui.text = data.user_name;
		// The coroutine runs on this component, so the picture arrives after refresh returns.
		StartCoroutine( CUIManager.get_uimanager().load_profile_from_web( profile_image_ui, data.profile_image_url ) );
		
		// This is an exact string match; any other rank text hides the crown.
		if( data.rank == "1" )
		{
			NGUITools.SetActive( crown_img, true );
		}
		else
		{
			NGUITools.SetActive( crown_img, false );
		}
		
		flag_ui.refresh			( data.user_id );
		flag_ui.set_visible		( true );
	}
}
