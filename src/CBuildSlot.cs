/*
 * Awake finds the button, the cost labels and the bought mark, and routes the button's tap to
 * on_touch. initialize must then give the slot its index and build callback, which on_touch calls
 * with that index. change_buildstate switches the tap off and shows the bought mark once the
 * building is no longer NOT_BUILD.
 */
using System;
using UnityEngine;
using MarbleGame;

// One building button of a buy popup: its buy and toll costs; a tap on "button_base" builds it.
public class CBuildSlot : MonoBehaviour
{
    int index;
    Action<int> on_build;
    GameObject button;
    UILabel buycost_ui;
    UILabel tollcost_ui;
    GameObject bought_mark;

    void Awake()
    {
        button = CGameUtility.find_in(gameObject, "button_base");
        buycost_ui = CGameUtility.find_in(button, "cost_num").GetComponent<UILabel>();
        tollcost_ui = CGameUtility.find_in(button, "toll_num").GetComponent<UILabel>();
        bought_mark = CGameUtility.find_in(gameObject, "bought_text");
        CGameUtility.add_button_event(button, gameObject, "on_touch");
    }

    public void initialize(int index, Action<int> on_build)
    {
        this.index = index;
        this.on_build = on_build;
    }

    public void change_buildstate(BUILD_STATE state)
    {
        // Any state other than NOT_BUILD counts as built, so the collider is disabled and taps
        // stop reaching on_touch.
        bool buildable = state == BUILD_STATE.NOT_BUILD;
        button.collider.enabled = buildable;
        NGUITools.SetActive(bought_mark, !buildable);
    }

    public void set_buycost_val(string buycost, string tollcost)
    {
        buycost_ui.text = buycost;
        tollcost_ui.text = tollcost;
    }

    void on_touch()
    {
        // on_build is null until initialize has run.
        on_build(index);
    }
}
