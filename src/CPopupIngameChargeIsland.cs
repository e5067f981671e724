/*
 * Shows a popup offering to charge an island block, built on a CBuildSlot whose buy callback acts
 * as the OK button. The static show_charge_island_popup reads the server packet, makes the popup
 * visible and fills it with the block's name, icon, charge price, toll and the local player's
 * money. OK sends CHARGE, while close or timeout sends NO_CHARGE, and both hide the popup first.
 */
using MarbleGame;
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CPopupIngameChargeIsland : MonoBehaviour {
    CBuildSlot slot;
    CBuyCityPriceInfoUI price_default_info;
    UILabel cityname;
    UISprite img;

    void Awake() {
        GameObject go = CGameUtility.find_in(gameObject, "popup_ingame_charge_island");
        slot = CGameUtility.find_in(go, "house06").AddComponent<CBuildSlot>();
        // The callback ignores the index it is given, so any buy press on the slot accepts the
        // charge.
        slot.initialize(0, (index) => {
            on_ok();
        });

        // UI 구성
        price_default_info = slot.gameObject.AddComponent<CBuyCityPriceInfoUI>();
        cityname = CGameUtility.find_in(slot.gameObject, "img_location").GetComponent<UILabel>();

        CGameUtility.add_button_event(CGameUtility.find_in(slot.gameObject, "Button_close"),
            gameObject, "on_cancel");

        GameObject button_base = CGameUtility.find_in(slot.gameObject, "button_base");
        img = CGameUtility.find_in(button_base, "img").GetComponent<UISprite>();
    }

    void on_ok() {
        close();
        CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_charge_island(CHARGE_ISLAND_TYPE.CHARGE);
    }

    void on_cancel() {
        close();
        CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_charge_island(CHARGE_ISLAND_TYPE.NO_CHARGE);
    }

    void close() {
        CUIManager.get_uimanager().set_visible(UISTATE.CHARGE_ISLAND, false);
    }

    public void show_charge_island(long charge_price, long tollcost, short block_number) {
        price_default_info.refresh_current_tollcost(tollcost);
        // The price panel shows the current toll with its option ratio set to zero, alongside the
        // local player's in-game money.
        price_default_info.set_option_ratio_to_zero();
        byte player_me_index = CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.player_me_index;
        long money = CSingleton<CPlayerManager>.Instance.get_player(player_me_index).get_moneymanager().Money;
        price_default_info.refresh_user_gamemoney(money);

        RefBlock refblock = CSingletonMonobehaviour<CGameBoardManager>.Instance.find_block(LOAD_TYPE.main, block_number);
        cityname.text = refblock.block_name;
        img.spriteName = refblock.icon;
        img.MakePixelPerfect();

        // The slot is always shown in its unbuilt state, with the charge price as the buy cost and
        // the toll beside it.
        slot.change_buildstate(BUILD_STATE.NOT_BUILD);
        slot.set_buycost_val(CGameUtility.convert_to_comma(charge_price),CGameUtility.convert_to_comma(tollcost));
    }

    public void run_autoselect() {
        on_cancel();
    }

    public static void show_charge_island_popup(CPacketParser parser) {
        // Fields must be popped in the order they were pushed: block number, user id, charge
        // price, toll ratio and then toll cost. The casts assume exactly those types.
        short block_number = (short)parser.pop();
        string user_id = (string)parser.pop();
        long charge_price = (long)parser.pop();
        float toll_charge_ratio = (float)parser.pop();
        long toll_cost = (long)parser.pop();

        // The popup is made visible before its component is fetched and filled.
        CUIManager.get_uimanager().set_visible(UISTATE.CHARGE_ISLAND, true);
        CUIManager.get_uimanager().get_object(UISTATE.CHARGE_ISLAND).GetComponent<CPopupIngameChargeIsland>()
            .show_charge_island(charge_price, toll_cost, block_number);
    }
}
