using System;
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.Character;
using MarbleGameServer.Item;

// Replies about character cards and my room, registered by the listeners of the screens that send them.
public static class CCharacterMsgListener
{
    // byte CHARACTER_CARD_BEHAVIOUR_TYPE, int ERROR_CODE, then on SUCCESS:
    //   GACHA:   byte CURRENCY_TYPE, long that currency's total, byte n, n x CCharacter.pop_character_info
    //   LEVELUP: long game money, CCharacter.pop_character_info (the target after), int added exp,
    //            byte n, n x long char_idx of the spent materials
    //   SELL:    long char_idx, long game money
    //   CLASSUP, MIX: byte n, n x long char_idx of the cards given up, CCharacter.pop_character_info (the made card)
    public static void on_character_card_behaviour_ack(Dictionary<byte, object> data)
    {
        CPacketParser parser = CPacketParser.create(data);
        CHARACTER_CARD_BEHAVIOUR_TYPE type = (CHARACTER_CARD_BEHAVIOUR_TYPE)(byte)parser.pop();
        ERROR_CODE result = (ERROR_CODE)(int)parser.pop();
        if (result == ERROR_CODE.SUCCESS)
        {
            switch (type)
            {
                case CHARACTER_CARD_BEHAVIOUR_TYPE.GACHA:
                    on_gacha(parser);
                    break;
                case CHARACTER_CARD_BEHAVIOUR_TYPE.LEVELUP:
                    on_levelup(parser);
                    break;
                case CHARACTER_CARD_BEHAVIOUR_TYPE.SELL:
                    on_sell(parser);
                    break;
                case CHARACTER_CARD_BEHAVIOUR_TYPE.CLASSUP:
                case CHARACTER_CARD_BEHAVIOUR_TYPE.MIX:
                    on_classup(parser);
                    break;
            }
            CUserinfoBarUI.force_refresh();
        }
        else
        {
            show_failed(result);
        }
        parser.destroy();
    }

    static void on_gacha(CPacketParser parser)
    {
        CUser owner = CSingleton<CUserManager>.Instance.Owner;
        CURRENCY_TYPE currency = (CURRENCY_TYPE)(byte)parser.pop();
        long total_money = (long)parser.pop();
        if (currency == CURRENCY_TYPE.GAME_MONEY)
        {
            owner.update_gamemoney(total_money);
        }
        else if (currency == CURRENCY_TYPE.STAR)
        {
            owner.update_starmoney(total_money);
        }

        List<CCharacter> characters = new List<CCharacter>();
        byte count = (byte)parser.pop();
        for (byte i = 0; i < count; ++i)
        {
            characters.Add(add_character(owner, CCharacter.pop_character_info(parser)));
        }
        CCharacterGachaResultUI.enter(characters);
    }

    static void on_levelup(CPacketParser parser)
    {
        CUser owner = CSingleton<CUserManager>.Instance.Owner;
        owner.update_gamemoney((long)parser.pop());
        CCharacter after = CCharacter.pop_character_info(parser);
        int added_exp = (int)parser.pop();

        List<CCharacter> stuffs = new List<CCharacter>();
        byte count = (byte)parser.pop();
        for (byte i = 0; i < count; ++i)
        {
            long char_idx = (long)parser.pop();
            stuffs.Add(owner.find_character(char_idx));
            remove_character(owner, char_idx);
        }

        CCharacter target = owner.find_character(after.char_idx);
        target.overwrite(after.char_idx, after.refitem.id, after.grade, after.exp_level, after.stat, after.get_passiveskills());
        CUIManager.get_uimanager().get_object(UISTATE.CHARACTER_LEVELUP_RESULT).GetComponent<CCharacterLevelUpResultUI>().refresh(stuffs, target, added_exp);
    }

    static void on_sell(CPacketParser parser)
    {
        CUser owner = CSingleton<CUserManager>.Instance.Owner;
        remove_character(owner, (long)parser.pop());
        owner.update_gamemoney((long)parser.pop());

        CUIManager.get_uimanager().set_visible(UISTATE.CHARACTER_SELL, false);
        CUIManager.get_uimanager().get_object(UISTATE.MYROOM_CHARINVEN).GetComponent<CMyroomCharUI>().show();
    }

    static void on_classup(CPacketParser parser)
    {
        CUser owner = CSingleton<CUserManager>.Instance.Owner;
        for (byte n = (byte)parser.pop(); n > 0; --n)
        {
            remove_character(owner, (long)parser.pop());
        }
        CCharacterClassUpResultUI.show(add_character(owner, CCharacter.pop_character_info(parser)));
    }

    // a card is a character and the inventory item of the same idx
    static CCharacter add_character(CUser owner, CCharacter character)
    {
        owner.add_character(character);
        owner.Inventory.add(new CItem(character.char_idx, 1, character.refitem.id, TimeSpan.MinValue));
        return character;
    }

    static void remove_character(CUser owner, long char_idx)
    {
        owner.remove_character(char_idx);
        owner.Inventory.remove(char_idx);
    }

    static void show_failed(ERROR_CODE result)
    {
        switch (result)
        {
            case ERROR_CODE.NOT_ENOUGH_INVENTORY_SLOT:
                CMessageBoxUtil.show_inventory_extension(ITEM_CATEGORY.CHARACTER);
                break;
            case ERROR_CODE.NOT_ENOUGH_MONEY:
                CMessageBoxUtil.show_charge_gamemoney();
                break;
            case ERROR_CODE.NOT_ENOUGH_STAR:
                CMessageBoxUtil.show_charge_star();
                break;
            default:
                Debug.Log("[WARNING] " + result.ToString());
                break;
        }
    }

    // nothing to read: the server keeps the active item it was given, and the room is left for the main menu
    public static void on_exit_myroom_ack(Dictionary<byte, object> data)
    {
        CUIManager.get_uimanager().begin_fade(() => { CItemShopListener.exit_itemshop(); });
    }

    // nothing to read: the client changed its active item before asking
    public static void on_change_active_item_ack(Dictionary<byte, object> data)
    {
    }
}
