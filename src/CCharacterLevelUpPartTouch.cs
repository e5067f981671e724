/*
 * Forwards a touch on a material slot to a callback with that slot's index. initialize must run
 * before any touch, because on_touch invokes the stored callback directly.
 */
using UnityEngine;

public class CCharacterLevelUpPartTouch : MonoBehaviour {
    public delegate void Callback(int slot_index);

    private int slot_index;
    private Callback on_touch_function;

    void Awake () {
        CGameUtility.add_button_event(gameObject, gameObject, "on_touch");
    }

    void on_touch () {
        on_touch_function.Invoke(slot_index);
    }

    public void initialize (int index, Callback fn) {
        slot_index = index;
        on_touch_function = fn;
    }
}
