/*
 * Shows one emoticon as a button and reports touches through callback_on_touch. Awake wires the
 * button and looks for an image sprite and a text label, either of which may be absent.
 * set_emoticon stores and displays the emoticon, and refresh hides both visuals while nothing is
 * stored.
 */
using UnityEngine;

public class CEmoticonSlot : MonoBehaviour
{
    RefEmoticon refemoticon;
    UISprite img_chat;
    UILabel text_ui;
        
    public delegate void FuncTouch(RefEmoticon refemoticon);
    public FuncTouch callback_on_touch { get; set; }

    void Awake()
    {
        // Touches arrive as a message to on_touch on this same object.
        UIButtonMessage msg = gameObject.AddComponent<UIButtonMessage>();
        msg.target = gameObject;
        msg.functionName = "on_touch";

        GameObject emoticon_text_object = CGameUtility.find_in(gameObject, "text_emoticon");
       
        if (emoticon_text_object != null)
            text_ui = emoticon_text_object.GetComponent<UILabel>();

        GameObject emoticon_image_object = CGameUtility.find_in(gameObject, "img_emoticon");

        if (emoticon_image_object != null)
            img_chat = emoticon_image_object.GetComponent<UISprite>();


        refemoticon = null;
    }


    void on_touch()
    {
        // Touches on an empty slot are ignored; a filled slot calls callback_on_touch, which must
        // already be assigned.
        if (refemoticon != null)
            callback_on_touch(refemoticon);
    }

    public void set_emoticon(RefEmoticon emoticon)
    {
        refemoticon = emoticon;

        // Null only clears the stored emoticon; the visuals stay until refresh hides them.
        if (emoticon == null)
            return;

        // The image wins: text is used only when no img_emoticon sprite was found.
        if (img_chat != null)
        {
            img_chat.spriteName = emoticon.iconname;
            img_chat.MakePixelPerfect();
            NGUITools.SetActive(img_chat.gameObject, true);
        }
        else if (text_ui != null)
        {
            text_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[emoticon.text].text_format;
            NGUITools.SetActive(text_ui.gameObject, true);         
        }
    }

    public void refresh()
    {
        if (refemoticon == null)
        {
            if (img_chat != null)
                NGUITools.SetActive(img_chat.gameObject, false);
            if (text_ui != null)
                NGUITools.SetActive(text_ui.gameObject, false);
        }
    }
}
