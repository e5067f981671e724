/*
 * Builds one touchable slot per reference emoticon from this object's child buttons and lets
 * callers refill them in order. initialize must run first, since it creates the list that clear,
 * add_emoticon and refresh_slots use; slot_index marks the next slot add_emoticon writes.
 */
using System.Collections.Generic;
using UnityEngine;

public class CEmoticonPage : MonoBehaviour
{
    List<CEmoticonSlot> slots;

    int slot_index;
        
    public void add_emoticon(RefEmoticon emoticon)
    {
        slots[slot_index].set_emoticon(emoticon);
        slot_index++;
    }

    public void clear()
    {
        Debug.LogError("Assert!!");
        slot_index = 0;
        // Passing null empties each slot's stored emoticon without hiding its visuals;
        // refresh_slots hides them.
        slots.ForEach(obj => obj.set_emoticon(null));
    }

    public void initialize(CEmoticonSlot.FuncTouch callback)
    {
        slots = new List<CEmoticonSlot>();

        // Children are named from a two-digit counter starting at 1, e.g. the third emoticon goes
        // to "Button_03".
        int index = 1;
        foreach (var one in CSingletonMonobehaviour<CGameReferences>.Instance.ref_emoticons)
        {
            // 슬롯을 설정한다.
            string slot_path = string.Format("Button_{0:D2}", index);
            GameObject slot_object = CGameUtility.find_in(gameObject, slot_path);
            CEmoticonSlot slot = slot_object.AddComponent<CEmoticonSlot>();
                
            slot.callback_on_touch = callback;
            slot.set_emoticon(one.Value);

            // 슬롯 정보를 기억한다.
            slots.Add(slot);
            index++;
        }

        slot_index = 0;
    }

    public void refresh_slots()
    {
        slots.ForEach(obj => obj.refresh());
    }
}
