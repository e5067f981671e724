/*
 * Polls internet reachability every frame from the value captured at Awake or reset. It shows the
 * default message box and stops polling as soon as the network is unreachable or the reachability
 * kind changes.
 */
using UnityEngine;
using System.Collections;

public class CNetworkStateChecker : CSingletonMonobehaviour<CNetworkStateChecker> {

	NetworkReachability current_reachability;

	void Awake() {
		reset();
	}

	public void reset() {
		current_reachability = Application.internetReachability;

		StartCoroutine(check());
	}

	IEnumerator check() {
		while(true) {
			if (NetworkReachability.NotReachable == Application.internetReachability) {
				CUIManager.get_uimanager().show_default_message_box();

				break;
			}

			if (Application.internetReachability != current_reachability) {
				CUIManager.get_uimanager().show_default_message_box();
				break;
			}

			yield return 0;
		}
	}
}
