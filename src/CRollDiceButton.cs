using UnityEngine;

// 주사위 굴리기 버튼 (보통 / 주사위 스킬): 누르고 있는 동안 게이지가 움직이고, 떼면 멈춘 게이지로 굴린다.
public class CRollDiceButton : MonoBehaviour
{
    private CBattlePlayUI play_ui;
    private CIngameRollEffect gauge;
    private bool use_skill;

    public void initialize(CBattlePlayUI play_ui, CIngameRollEffect gauge, bool use_skill)
    {
        this.play_ui = play_ui;
        this.gauge = gauge;
        this.use_skill = use_skill;
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            NGUITools.SetActive(gauge.gameObject, true);
            gauge.pressed(true);
        }
        else
        {
            gauge.released();
        }
    }

    void OnClick()
    {
        play_ui.roll_dice_now(use_skill);
    }
}
