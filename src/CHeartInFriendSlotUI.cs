/*
 * Wires a ranking row's heart button to a CSocialActionButton whose action_type decides, on press,
 * whether a heart request or an invite request goes out for the row's user. refresh must set the
 * row data before a press, since both requests read slot_data.user_id. refresh_action_button can
 * run again by itself to update the button for the same user. turnon_heart_effect shows the effect
 * and hides it one second later.
 */
using UnityEngine;

// The heart button of a ranking row: gives a heart to a friend, or invites a user who is not one.
public class CHeartInFriendSlotUI : MonoBehaviour
{
    CSocialActionButton action_button;
    GameObject heart_effect;
    CRankingSlotData slot_data;

    void Awake()
    {
        GameObject button = CGameUtility.find_in(gameObject, "Button_heart");
        action_button = button.AddComponent<CSocialActionButton>();
        CGameUtility.add_button_event(button, gameObject, "on_heart");

        heart_effect = CGameUtility.find_in(gameObject, "ef_heart");
        NGUITools.SetActive(heart_effect, false);
    }

    void on_heart()
    {
        // Any other action type sends nothing.
        switch (action_button.action_type)
        {
            case CSocialActionButton.ACTION_TYPE.GIVE_GAME_POINT:
                CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_give_heart_req(slot_data.user_id);
                break;
            case CSocialActionButton.ACTION_TYPE.ADD_FRIEND:
                CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_invite_req(slot_data.user_id);
                break;
        }
    }

    public void refresh(CRankingSlotData data)
    {
        slot_data = data;
        refresh_action_button();
    }

    public void refresh_action_button()
    {
        action_button.refresh(slot_data.user_id, slot_data.user_type);
    }

    // the heart flying out after one was given
    public void turnon_heart_effect()
    {
        NGUITools.SetActive(heart_effect, true);
        // Calling again while the effect is shown starts a second timer; the first still hides it
        // when its own second ends.
        StartCoroutine(CHelper.waiting_and(1.0f, () => NGUITools.SetActive(heart_effect, false)));
    }
}
