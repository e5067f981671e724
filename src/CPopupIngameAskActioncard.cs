/*
 * Shows a yes/no prompt asking whether to use an action card, filling it from the card's reference
 * data, and sends the player's answer to the server as a play-data packet. The static
 * show_using_ui makes the popup for the given UI state visible and fills it. on_yes, on_no or
 * autoselect then hide that same state and send the reply.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CPopupIngameAskActioncard : MonoBehaviour {
    UILabel card_name;
    UILabel card_detail;
    UISprite card_img;

    UISTATE state; // 현재 보여지는 state

    void Awake() {
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_ok"), gameObject, "on_yes");
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_cancel"), gameObject, "on_no");

        card_img = CGameUtility.find_in(gameObject, "card_img").GetComponent<UISprite>();
        card_name = CGameUtility.find_in(gameObject, "card_title").GetComponent<UILabel>();
        card_detail = CGameUtility.find_in(gameObject, "card_detail01").GetComponent<UILabel>();
    }

    void on_yes() {
        CUIManager.get_uimanager().set_visible(state, false);
        sendreply_usingcard(true);
    }

    void on_no() {
        CUIManager.get_uimanager().set_visible(state, false);
        sendreply_usingcard(false);
    }    

    void sendreply_usingcard(bool use) {
        use_actioncard_req(use);
    }

    public static void show_using_ui(RefActionCard refcard, long howmuch, string title, UISTATE state) {
        CUIManager.get_uimanager().set_visible(state, true);
        CPopupIngameAskActioncard input_popup = CUIManager.get_uimanager().get_object(state).GetComponent<CPopupIngameAskActioncard>();
        input_popup.show(refcard, howmuch, title, state);
    }

    void show(RefActionCard refcard, long howmuch, string title, UISTATE state) {
        // The state is kept so that on_yes and on_no hide the same UI state that show_using_ui
        // made visible.
        this.state = state;

        card_name.text = refcard.card_name;
        card_detail.text = refcard.text;

        CGameUtility.set_actioncard_img(refcard, card_img, true);
    }

    public static void use_actioncard_req(bool use_now) {
        CPacket packet = CPacket.create(PROTOCOL.PLAY_DATA);
        packet.push(PLAY_DATA_TYPE.USE_ACTIONCARD_REQ);
        // The answer follows the request type as a single byte: 1 to use the card now, 0 to
        // decline.
        if (use_now == true)
            packet.push((byte)1);
        else
            packet.push((byte)0);
        packet.send();
    }

    // 시간초과로인한 자동선택 
    public void autoselect() {
        // A timeout counts as declining. The play UI's timeout runners are stopped, then on_no
        // hides the popup and sends 0.
        CSingletonMonobehaviour<CGameBoardManager>.Instance.get_playui().TimeoutRunner.stop_all();
        on_no();
    }
}
