/*
 * A selectable button that passes itself to one registered listener when touched and shows its
 * selected state by tinting its Background sprite. Awake sets up NGUI's UIButtonMessage so that a
 * touch calls on_touch on this GameObject.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CDurationButton : MonoBehaviour {
	public delegate void FuncTouch(CDurationButton button);

	public RefItem refitem { get; private set; }
	public bool selected { get; private set; }

	private FuncTouch callback;

	private UISprite background;

	private void Awake() {
		selected = false;

		var msg = gameObject.AddComponent<UIButtonMessage>();
		msg.target = gameObject;
		msg.functionName = "on_touch";

		background = CGameUtility.find_in(gameObject, "Background").GetComponent<UISprite>();
	}

	public void set_listener(FuncTouch fn) {
		callback = fn;
	}

	private void on_touch() {
		// set_listener must be called before the first touch, because the callback is invoked
		// without a null check.
		callback(this);
	}

	public void change_state(bool active) {
		selected = active;
		if(active) {
			background.color = CGameUtility.activate_color;
		} else {
			background.color = CGameUtility.deactivate_color;
		}
	}
}
