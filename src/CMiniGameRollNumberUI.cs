/*
 * Shows the large rolled-number sprite, found as roll_num nested inside roll_num.
 */
using UnityEngine;
using MarbleGameServer.BattlePlay.MiniGame;

public class CMiniGameRollNumberUI : MonoBehaviour
{
    UISprite num_ui;

    void Awake()
    {
        GameObject roll_num = CGameUtility.find_in(gameObject, "roll_num");
        num_ui = CGameUtility.find_in(roll_num, "roll_num").GetComponent<UISprite>();
    }

    public void refresh(short number)
    {
        // Uses the same ms_c sprite naming as the number slots.
        num_ui.spriteName = string.Format("ms_c{0}", number);
        num_ui.MakePixelPerfect();
    }
}
