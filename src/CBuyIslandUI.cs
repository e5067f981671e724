/*
 * Shows the purchase panel for island and resort blocks. refresh stores the block feature, the buy
 * type and the next build index, and fills the labels through an added CBuyCityPriceInfoUI and
 * CBuildSlot. The buy button then reads these stored values and sends a buy-city or charge
 * request. The close button sends a cancellation. Either way the buy-city popup is closed.
 */
using MarbleGame;
using MarbleGameServer.ReferenceData;
using UnityEngine;

public class CBuyIslandUI : MonoBehaviour
{
    public enum BUY_TYPE : byte
    {
        BUY = 0,
        CHARGE = 1,
    }

    private BUY_TYPE buy_type;
    private CBuyCityPriceInfoUI price_default_info;
    private CBuildSlot slot;
    private UILabel cityname;
    private GameObject impulse_buy_img;
    private UISprite img;
    private byte nextgrade_build_index;
    private FEATURE block_feature;

    
    private void Awake()
    {
        slot = gameObject.AddComponent<CBuildSlot>();
        // The slot's callback and the button event both lead to on_buy_island.
        slot.initialize(0, (int index) => { on_buy_island(); });
        CGameUtility.add_button_event(slot.gameObject, gameObject, "on_buy_island");

        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_close"), gameObject, "on_close");


        price_default_info = gameObject.AddComponent<CBuyCityPriceInfoUI>();

        cityname = CGameUtility.find_in(gameObject, "img_location").GetComponent<UILabel>();
        impulse_buy_img = CGameUtility.find_in(this.gameObject, "stamp_x2_buy02");

        img = CGameUtility.find_in(CGameUtility.find_in(slot.gameObject, "button_base"), "img").GetComponent<UISprite>();
    }
    
    private void on_buy_island()
    {
        // For an island, BUY sends a purchase with one slot flag set, and CHARGE sends a charge
        // reply. For a resort, the index is shifted by one, so index 0 sends flags 1,0,0,0 and
        // index 2 sends 1,1,1,0. Any other feature sends nothing, but the popup still closes.
        if(FEATURE.Island == block_feature)
        {
            switch (buy_type)
            {
                case BUY_TYPE.BUY:
                    CBattlePlaydataSender.Instance.send_buycity_req(1/*무인도*/);
                    break;
                case BUY_TYPE.CHARGE:
                    CBattlePlaydataSender.Instance.send_charge_island(CHARGE_ISLAND_TYPE.CHARGE);
                    break;
            }
        }
        else if(FEATURE.Resort == block_feature)
        {
            CBattlePlaydataSender.Instance.send_buycity_req(nextgrade_build_index + 1);
        }

        CUIManager.get_uimanager().get_object(UISTATE.POPUP_BUY_CITY).GetComponent<CPopupBuyCity>().close();
    }

    private void on_close()
    {
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_BUY_CITY).GetComponent<CPopupBuyCity>().close();
        CBattlePlaydataSender.Instance.send_cancel_buycity_req();
    }

    public void set_visible(bool flag)
    {
        NGUITools.SetActive(gameObject, flag);
    }

    public void refresh(RefBlock refblock, long tollcost, long price, BUY_TYPE buy_type, long player_money, float stat_discount_ratio, float actioncard_discount_ratio, bool is_impulse, FEATURE feature, byte nextgrade_build_index)
    {
        // These must be set here before the buy button is pressed, because on_buy_island reads
        // them.
        this.nextgrade_build_index = nextgrade_build_index;
        this.block_feature = feature;
        this.buy_type = buy_type;

        cityname.text = refblock.block_name;

        slot.change_buildstate(MarbleGame.BUILD_STATE.NOT_BUILD);
        slot.set_buycost_val(CGameUtility.convert_to_comma(price), CGameUtility.convert_to_comma(tollcost));

        price_default_info.refresh_option(refblock);
        price_default_info.refresh_user_gamemoney(player_money);
        price_default_info.refresh_stat_discount_ratio(stat_discount_ratio);
        price_default_info.refresh_actioncard_discount_ratio(actioncard_discount_ratio);
        price_default_info.refresh_current_tollcost(tollcost);

        // nextgrade_build_index also picks the island icon, so it must be within island_icons.
        img.spriteName = CSingleton<HardcodingDatas>.Instance.island_icons[nextgrade_build_index];
        img.MakePixelPerfect();

        NGUITools.SetActive(impulse_buy_img, is_impulse);
    }

    public void cancel_charging()
    {
        CBattlePlaydataSender.Instance.send_charge_island(CHARGE_ISLAND_TYPE.NO_CHARGE);
    }

}
