using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.Character;
using MarbleGameServer.Item;
using MarbleGameServer.ReferenceData;

// Class up and mix (CHARACTER_CLASSUP, CHARACTER_MIX): two cards at the top level of one grade are
// given up for a card of the next grade; class up takes two of one character and keeps it, mix draws one.
public class CCharacterClassUpUI : MonoBehaviour
{
    public const int STUFF_COUNT = 2;

    CHARACTER_CARD_BEHAVIOUR_TYPE sub_type;
    List<CCharacter> stuffs = new List<CCharacter>();
    List<CCharacterCardUI> stuff_cards = new List<CCharacterCardUI>();
    GameObject ok_button;

    void Awake()
    {
        for (int i = 0; i < STUFF_COUNT; ++i)
        {
            stuff_cards.Add(CGameUtility.find_in(gameObject, string.Format("char_card_{0:D2}", i + 1)).AddComponent<CCharacterCardUI>());
        }
        ok_button = CGameUtility.find_in(gameObject, "Button_ok");
        CGameUtility.add_button_event(ok_button, gameObject, "on_ok");
    }

    // the cards it can take: at the top level of a grade that has a next one, other than the active card
    public static bool can_be_stuff(CCharacter character)
    {
        return CSingletonMonobehaviour<CGameReferences>.Instance.ref_character_upgrade.ContainsKey((byte)(character.grade + 1))
            && RefCharacterUpgrade.is_maxlevel(character.grade, RefCharacterLevel.find_level(character.grade, character.exp_level).level)
            && character.char_idx != CSingleton<CUserManager>.Instance.Owner.get_active_character().char_idx;
    }

    // a touched card is taken or given back; the second must match the first's grade (and character for class up)
    public void on_selected_slot(CItem item)
    {
        CCharacter character = CSingleton<CUserManager>.Instance.Owner.find_character(item.ItemDBID);
        if (!stuffs.Remove(character) && stuffs.Count < STUFF_COUNT && (stuffs.Count == 0 || (stuffs[0].grade == character.grade
            && (sub_type == CHARACTER_CARD_BEHAVIOUR_TYPE.MIX || stuffs[0].refitem.id == character.refitem.id))))
        {
            stuffs.Add(character);
        }
        CCharacterListUI.set_visible_selected_mark(character.char_idx, stuffs.Contains(character));
        refresh();
    }

    void refresh()
    {
        for (int i = 0; i < STUFF_COUNT; ++i)
        {
            NGUITools.SetActive(stuff_cards[i].gameObject, i < stuffs.Count);
            if (i < stuffs.Count)
            {
                stuff_cards[i].refresh(stuffs[i]);
            }
        }
        NGUITools.SetActive(ok_button, stuffs.Count == STUFF_COUNT);
    }

    void on_ok()
    {
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_character_classup(stuffs.ConvertAll(obj => obj.char_idx), sub_type);
    }

    public static void enter(UISTATE state, CHARACTER_CARD_BEHAVIOUR_TYPE sub_type)
    {
        CUIManager.get_uimanager().set_visible(UISTATE.CHARACTER_SELL, false);
        CUIManager.get_uimanager().set_visible(UISTATE.MYROOM_CHARINVEN, false);
        CUIManager.get_uimanager().set_visible(state, true);
        CCharacterClassUpUI ui = CUIManager.get_uimanager().get_object(state).GetComponent<CCharacterClassUpUI>();
        ui.sub_type = sub_type;
        ui.stuffs.Clear();
        ui.refresh();
        CCharacterListUI.enter();
        CUIManager.get_uimanager().get_object(UISTATE.CHARACTER_LIST).GetComponent<CCharacterListUI>().filter_classup();
        CHelper.send_change_active_item(ITEM_CATEGORY.CHARACTER);
    }

    public static void exit()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.CHARACTER_CLASSUP, false);
        CUIManager.get_uimanager().set_visible(UISTATE.CHARACTER_MIX, false);
    }
}
