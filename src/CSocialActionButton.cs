/*
 * A ranking-row button that is hidden, offers to give a game point, or offers to add a friend,
 * depending on whose row it is. action_type records which offer is shown.
 */
using MarbleGameServer;
using UnityEngine;

using MarbleGameServer.ReferenceData;

public class CSocialActionButton : MonoBehaviour {
	public enum ACTION_TYPE : int {
		NONE = 0,
		GIVE_GAME_POINT = 1,
		ADD_FRIEND = 2
	}

	private UISprite img_heart;

	public ACTION_TYPE action_type { get; private set; }

	private static readonly string POINT_SPRITE = "ms_heart_plus";
	private static readonly string FRIEND_SPRITE = "b_friend2";

	private void Awake() {
		img_heart = CGameUtility.find_in(gameObject, "img_heart").GetComponent<UISprite>();
		action_type = ACTION_TYPE.NONE;
	}

	public void refresh(string user_id, CRankingSlotData.SLOT_USER_TYPE user_type) {
		NGUITools.SetActive(gameObject, true);
		// Reset on every refresh so that an earlier offer never carries over. User types not
		// matched below keep the button visible with NONE.
		action_type = ACTION_TYPE.NONE;
		switch(user_type) {
		case CRankingSlotData.SLOT_USER_TYPE.ME:
			NGUITools.SetActive(gameObject, false);
			break;
		case CRankingSlotData.SLOT_USER_TYPE.IN_MY_CIRCLE:
			// Circle members who have already received a point from the owner get no button.
			if(CSingleton<CUserManager>.Instance.Owner.game_point_manager.is_exist_in_given_user(user_id)) {
				NGUITools.SetActive(gameObject, false);
			} else {
				img_heart.spriteName = POINT_SPRITE;
				img_heart.MakePixelPerfect();
				action_type = ACTION_TYPE.GIVE_GAME_POINT;
			}
			break;
		case CRankingSlotData.SLOT_USER_TYPE.NOT_IN_MY_CIRCLE:
			img_heart.spriteName = FRIEND_SPRITE;
			img_heart.MakePixelPerfect();	
			action_type = ACTION_TYPE.ADD_FRIEND;
			break;
		}

	}
}
