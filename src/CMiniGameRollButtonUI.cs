/*
 * Makes a button send one roll request, whether from a click or from on_timeout calling on_roll.
 */
using UnityEngine;
using MarbleGameServer.BattlePlay.MiniGame;

public class CMiniGameRollButtonUI : MonoBehaviour
{
    void Awake()
    {
        UIButtonMessage script = gameObject.AddComponent<UIButtonMessage>();
        script.target = gameObject;
        script.functionName = "on_roll";    // SendMessage(clicked_obj, function_name) 
    }

    public void on_roll()
    {
        // The button is inactive when this player is not the roller or has already pressed, so
        // extra clicks and a late timeout send nothing.
        if (!gameObject.activeSelf)
        {
            Debug.Log("ignore...");
            return;
        }

        // The parent stops its countdown first, then the button hides and the roll request is
        // sent.
        transform.parent.SendMessage("on_sent_onetime");
        NGUITools.SetActive(gameObject, false);
        CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_minigame_roll_pushed();
    }
}
