using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Every screen and popup: one root object per UISTATE, named after it, made from its prefab on first use.
public class CUIManager : MonoBehaviour
{
    public const string CANCEL_METHOD_NAME = "on_backbutton";

    public delegate void Func();

    // The scripts each screen's prefab carries.
    static Dictionary<UISTATE, Type[]> prefab_scripts = new Dictionary<UISTATE, Type[]>
    {
        { UISTATE.LOGIN, new Type[] { typeof(CLoginUI), typeof(CGameLoadingUI) } },
        { UISTATE.MAIN_LICENSE, new Type[] { typeof(CLicenseUI) } },
        { UISTATE.MAIN_LICENSE_DETAIL, new Type[] { typeof(CLicenseDetailUI) } },
        { UISTATE.MESSAGEBOX_ONEBUTTON, new Type[] { typeof(CMessageBoxOneButton) } },
        { UISTATE.MESSAGEBOX_TWOBUTTONS, new Type[] { typeof(CMessageBoxTwoButtons) } },
        { UISTATE.POPUP_GAME_EXIT, new Type[] { typeof(CPopupGameExitUI) } },
    };

    static CUIManager uimanager;

    Dictionary<UISTATE, GameObject> ui_objects = new Dictionary<UISTATE, GameObject>();
    List<UISTATE> opened_uis = new List<UISTATE>();
    int loading_step;

    // How many resource steps the loading screen counts.
    public int loading_step_count;

    public UISTATE latest_opened_ui
    {
        get { return opened_uis.Count == 0 ? UISTATE.NONE : opened_uis[opened_uis.Count - 1]; }
    }

    public static CUIManager get_uimanager()
    {
        if (uimanager == null)
        {
            uimanager = new GameObject("CUIManager").AddComponent<CUIManager>();
        }
        return uimanager;
    }

    public bool has_created(UISTATE state)
    {
        return ui_objects.ContainsKey(state);
    }

    public GameObject get_object(UISTATE state)
    {
        GameObject obj;
        if (ui_objects.TryGetValue(state, out obj))
        {
            return obj;
        }
        obj = (GameObject)Instantiate(Resources.Load("UI/" + state));
        obj.name = state.ToString();
        ui_objects.Add(state, obj);
        Type[] scripts;
        if (prefab_scripts.TryGetValue(state, out scripts))
        {
            foreach (Type script in scripts)
            {
                obj.AddComponent(script);
            }
        }
        obj.SetActive(false);
        return obj;
    }

    public UISTATE find_uistate(string name)
    {
        return (UISTATE)Enum.Parse(typeof(UISTATE), name);
    }

    public void set_visible(UISTATE state, bool visible)
    {
        get_object(state).SetActive(visible);
        opened_uis.Remove(state);
        if (visible)
        {
            opened_uis.Add(state);
        }
    }

    public void set_visible_all(bool visible)
    {
        foreach (UISTATE state in new List<UISTATE>(ui_objects.Keys))
        {
            set_visible(state, visible);
        }
    }

    public void goto_main()
    {
        begin_fade(() =>
        {
            set_visible_all(false);
            set_visible(UISTATE.MAIN_MENU, true);
            get_object(UISTATE.MAIN_MENU).GetComponent<CMainMenuUI>().enter_ui();
        });
    }

    public void close_all_popups()
    {
        foreach (UISTATE state in new List<UISTATE>(ui_objects.Keys))
        {
            if (state.ToString().StartsWith("POPUP_"))
            {
                set_visible(state, false);
            }
        }
    }

    // Screens that this build does not use.
    public bool is_ignore_list_activated(UISTATE state)
    {
        return state.ToString().StartsWith("NOT_USED_");
    }

    public void set_visible_loading_icon(bool visible)
    {
        set_visible(UISTATE.POPUP_SYSTEM_TYPE_02, visible);
    }

    public void show_default_message_box()
    {
        CMessageBoxOneButton.show_msgbox(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["POPUP_NETWORK_ERROR"].text_format);
    }

    // One more resource checked or downloaded: the loading bar moves on.
    public void finished_one_loading_step(bool is_cached)
    {
        ++loading_step;
        get_object(UISTATE.LOGIN).GetComponent<CGameLoadingUI>().update_progress(
            (float)loading_step / loading_step_count, loading_step, loading_step_count, is_cached, 0.2f);
    }

    // Fades out, runs fn behind the fade, fades in.
    public void begin_fade(Func fn)
    {
        StartCoroutine(fade(fn));
    }

    IEnumerator fade(Func fn)
    {
        set_visible(UISTATE.FADE_INOUT_PANEL, true);
        yield return new WaitForSeconds(0.3f);
        fn();
        yield return new WaitForSeconds(0.3f);
        set_visible(UISTATE.FADE_INOUT_PANEL, false);
    }

    public static void enable_children_collider(GameObject root, bool enable)
    {
        foreach (Collider collider in root.GetComponentsInChildren<Collider>(true))
        {
            collider.enabled = enable;
        }
    }

    public void show_focus()
    {
        set_visible(UISTATE.POPUP_TUTORIAL_FOCUS, true);
    }

    public void hide_focus()
    {
        set_visible(UISTATE.POPUP_TUTORIAL_FOCUS, false);
    }

    // The tutorial's focus ring over an object; only it can be touched.
    public void move_focus_to(GameObject target, float scale)
    {
        move_focus_to_without_enable_collider(target, scale);
        enable_children_collider(target, true);
    }

    public void move_focus_to_without_enable_collider(GameObject target, float scale)
    {
        show_focus();
        GameObject focus = get_object(UISTATE.POPUP_TUTORIAL_FOCUS);
        focus.transform.position = target.transform.position;
        focus.transform.localScale = Vector3.one * scale;
    }

    public void set_position_on_screen(GameObject ui, Vector3 world_position)
    {
        ui.transform.position = world_position;
    }

    // What lies under the finger: nothing is touched between frames here.
    public bool get_rayinfo(out RaycastHit hit)
    {
        hit = new RaycastHit();
        return false;
    }

    public UIAtlas find_atlas_by_name(string atlas_name)
    {
        return ((GameObject)Resources.Load("Atlas/" + atlas_name)).GetComponent<UIAtlas>();
    }

    public IEnumerator load_profile_from_web(UITexture texture_ui, string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            texture_ui.mainTexture = www.texture;
        }
    }

    // The waiting room's frame: its own colour for the player at that index, and a mark for me.
    public static void apply_waitingroom_framecolor(UISprite bg, UISprite team_mark, byte player_index, bool is_me)
    {
        bg.spriteName = string.Format("ms_waiting_frame_{0:D2}", player_index + 1);
        team_mark.spriteName = is_me ? "ms_waiting_mark_me" : string.Format("ms_waiting_mark_{0:D2}", player_index + 1);
    }
}
