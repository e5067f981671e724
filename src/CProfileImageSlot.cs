/*
 * Wraps a profile photo texture and an optional frame sprite, both found by child name in Awake,
 * and loads the photo from a URL through an added web image component.
 */
using MarbleGameServer.ReferenceData;
using UnityEngine;

public class CProfileImageSlot : MonoBehaviour
{
	private UISprite profile_frame_ui;
	private CWebImage webimage;
	public UITexture profile_texture {get; private set;}

	public void load_picture(string url) {
		this.webimage.load(this.profile_texture, url);
	}

	public void set_visible(bool flag) {
		NGUITools.SetActive(this.profile_texture.gameObject, flag);
		// The frame child may be absent, and then only the photo is toggled.
		if (this.profile_frame_ui != null) {
			NGUITools.SetActive(profile_frame_ui.gameObject, flag);
		}
	}

	public void apply_framecolor(byte player_index, byte alliance_index) {
		// The frame sprite is picked from team color reference data by player and alliance index.
		RefTeamColorUI color = RefTeamColorUI.find_teamcolor_ui(UI_TYPE.PLAYER_POINT_BG, player_index, alliance_index);
		this.profile_frame_ui.spriteName = color.resource;
	}

	private void Awake() {
		this.profile_texture = CGameUtility.find_in(this.gameObject, "user_photo001").GetComponent<UITexture>();
		this.webimage = this.gameObject.AddComponent<CWebImage>();
		GameObject frame_obj = CGameUtility.find_in(this.gameObject, "user_photo_frame001");
		if(frame_obj != null) {
			this.profile_frame_ui = frame_obj.GetComponent<UISprite>();
		}
	}
}
