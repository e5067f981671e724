/*
 * Runs the tutorial speech popup. Awake finds the face sprite, the text label and two buttons, and
 * wires the next button to call show_next_speech on the tutorial manager and the exit button to
 * this object's on_exit. set_text and change_face show one speech, while the static set_visible
 * opens or closes the popup together with the gray backdrop.
 */
using System.Collections.Generic;
using UnityEngine;

public class CTutorialSpeechUI : MonoBehaviour
{
    enum ANI_STATE
    {
        OPEN, CLOSE
    }

    UISprite face_img;
    UILabel text_ui;
    GameObject next_button;
    GameObject exit_button;
    List<string> ani_names;

    void Awake()
    {
        GameObject text_box = CGameUtility.find_in(gameObject, "text_box01");
        face_img = CGameUtility.find_in(text_box, "img").GetComponent<UISprite>();
        text_ui = CGameUtility.find_in(text_box, "text").GetComponent<UILabel>();

        UIButtonMessage btn = null;

        next_button = CGameUtility.find_in(text_box, "Button_left");  
        btn = next_button.AddComponent<UIButtonMessage>();
        // UIButtonMessage sends the call by name, so show_next_speech must keep this exact name on
        // CTutorialManager even though it is private there.
        btn.target = CSingletonMonobehaviour<CTutorialManager>.Instance.gameObject;
        btn.functionName = "show_next_speech";

        exit_button = CGameUtility.find_in(text_box, "Button_exit");
        btn = exit_button.AddComponent<UIButtonMessage>();
        btn.target = gameObject;
        btn.functionName = "on_exit";

        ani_names = new List<string>();
        ani_names.Add("tuto_text_box01_ani01");
        ani_names.Add("tuto_text_box01_ani02");
    }


    public void set_text(string text)
    {
        text_ui.text = text;
        // After each text, focus moves to the next button, and the colliders of the exit button
        // and of the two-button message box, when it is shown, are switched on again.
        CUIManager.get_uimanager().move_focus_to(next_button, 1.0f);
        CUIManager.enable_children_collider(exit_button, true);

        GameObject msgbox = CUIManager.get_uimanager().get_object(UISTATE.MESSAGEBOX_TWOBUTTONS);
        if(msgbox.activeSelf)
        {
            CUIManager.enable_children_collider(msgbox, true);
        }
    }

    public void change_face(string sprite_name)
    {
        // An empty sprite name hides the face image instead of changing it.
        if (sprite_name.Length <= 0)
        {
            NGUITools.SetActive(face_img.gameObject, false);
            return;
        }

        NGUITools.SetActive(face_img.gameObject, true);
        face_img.spriteName = sprite_name;
        face_img.MakePixelPerfect();
    }


    public void open()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_TUTORIAL_SPEECH, true);
    }


    public void close()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_TUTORIAL_SPEECH, false);
    }


    public static void set_visible(bool flag)
    {
        CTutorialSpeechUI ui = CUIManager.get_uimanager().get_object(UISTATE.POPUP_TUTORIAL_SPEECH).GetComponent<CTutorialSpeechUI>();
        if (flag)
        {
            ui.open();
        }
        else
        {
            ui.close();
        }
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_TUTORIAL_GRAY, flag);
    }


    void on_exit()
    {
        CGameUtility.show_tutorial_exit_popup();
    }
}
