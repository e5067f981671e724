/*
 * Caches the money and text labels under a named child in Awake; refresh writes the reward amount
 * through CGameUtility.convert_to_comma and a text looked up by key in the reference text data.
 */
using UnityEngine;


public class CTutorialRewardUI : MonoBehaviour
{
    UILabel reward_money_ui;
    UILabel reward_ui;


    void Awake()
    {
        GameObject object_ui = CGameUtility.find_in(gameObject, "select_starcard_upgrade_discard");
        reward_money_ui = CGameUtility.find_in(object_ui, "num_gamemoney").GetComponent<UILabel>();
        reward_ui = CGameUtility.find_in(object_ui, "text_reward").GetComponent<UILabel>();
    }

    public void refresh(byte first_clear, int reward_money)
    {
        reward_money_ui.text = CGameUtility.convert_to_comma(reward_money);
        reward_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["TUTORIAL_REWARD_TEXT"].text_format;
    }
}
