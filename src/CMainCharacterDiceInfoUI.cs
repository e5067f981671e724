/*
 * Shows a detail popup for the owner's active character and dice. Awake wires the close button and
 * attaches character info, dice image, level and stat components to children of the popup root.
 * refresh makes the popup visible through CUIManager and fills each part from the owner's current
 * character and dice. on_close hides it again through the same UI state.
 */
using UnityEngine;

using MarbleGameServer.Character;
using MarbleGameServer.Dice;


public class CMainCharacterDiceInfoUI : MonoBehaviour
{
    CCharacterInfoSetUI charinfo_set;
    CDiceImgUI diceimg_ui;//dice_panel
    CDiceLevelUI dicelevel_ui;
    CDicePlusJewelStatUI dicestat_ui;

    UILabel dice_name_ui;

    void Awake()
    {
        GameObject character_dice_info = CGameUtility.find_in(this.gameObject, "default_masage01");

        UIButtonMessage button_msg = null;
        
        GameObject close_button = CGameUtility.find_in(character_dice_info, "Button_close");
        // NGUI's UIButtonMessage sends the named message to its target on click, so functionName
        // must keep matching on_close.
        button_msg = close_button.AddComponent<UIButtonMessage>();
        button_msg.target = this.gameObject;
        button_msg.functionName = "on_close";

        charinfo_set = character_dice_info.AddComponent<CCharacterInfoSetUI>();

        GameObject dice_info_panel = CGameUtility.find_in(character_dice_info, "dice_panel");
        
        this.diceimg_ui = dice_info_panel.AddComponent<CDiceImgUI>();

        this.dicelevel_ui = dice_info_panel.AddComponent<CDiceLevelUI>();
        
        this.dicestat_ui = CGameUtility.find_in(character_dice_info, "dice_option").AddComponent<CDicePlusJewelStatUI>();

        this.dice_name_ui = CGameUtility.find_in(dice_info_panel, "Label_dice").GetComponent<UILabel>();
    }

    public void refresh()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.MAIN_CHARACTER_DICE_INFO, true);

        var owner = CSingleton<CUserManager>.Instance.Owner;

        CCharacter active_character = owner.get_active_character();
        this.charinfo_set.refresh(active_character);

        CUserDice active_dice = owner.get_active_dice();
        this.dicestat_ui.refresh(active_dice);
        // Stats and special skills are refreshed by separate calls on the same component.
        this.dicestat_ui.refresh_special_skills(active_dice);
        this.dicelevel_ui.refresh(active_dice);

        // The image and the name both come from the dice's reference item.
        this.diceimg_ui.refresh(active_dice.refitem);
        this.dice_name_ui.text = active_dice.refitem.item_name;
    }
    
    void on_close()
    {
        this.close();
    }
    
    void close()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.MAIN_CHARACTER_DICE_INFO, false);
    }
}
