/*
 * Fills and answers the city buying popup. show_buying shows either the resort part, set for the
 * next level, or the city part, with one slot per building that can still be built and each slot
 * priced cumulatively. show_building_starcity reads a price and a toll from the packet and asks
 * about a star city under the decision timeout. Every answer first closes the popup, which stops
 * the timeouts. Building sends the chosen level, and cancelling goes either to the star city part
 * or out as a cancel request, depending on which question was asked.
 */
using System.Collections.Generic;
using UnityEngine;
using MarbleGame;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.BattlePlay.CreditCard;

// 도시 사기 / 더 짓기 / 스타시티로 바꾸기 팝업 (POPUP_BUY_CITY)
// - 도시: 건물 칸(house01 ~ 04)을 누르면 그 칸까지 짓는다 (send_buycity_req(칸 + 1)).
// - 리조트: CBuyIslandUI 로 다음 단계를 짓는다.
// - 스타시티: CBuildStartCityUI.
// 답하지 않고 닫거나 시간이 다 되면 사지 않는다.
public class CPopupBuyCity : MonoBehaviour
{
    /// <summary>
    /// One per house slot, house01 to house04; the built, cost and toll lists must hold at least
    /// this many entries.
    /// </summary>
    private readonly int BUILDING_COUNT = 4;

    private GameObject city_panel;
    private List<CBuildSlot> slots;
    private CBuyCityPriceInfoUI price_info;
    private CBuycityOptionStarcardFeatureUI starcard_option;
    private UILabel cityname_ui;
    private GameObject impulse_buy_img;
    private CBuyIslandUI resort_ui;
    private CBuildStartCityUI starcity_ui;
    /// <summary>
    /// Decides how on_cancel answers; show_buying clears it and show_building_starcity sets it.
    /// </summary>
    private bool is_asking_starcity;

    void Awake()
    {
        city_panel = CGameUtility.find_in(gameObject, "buy_city");
        slots = new List<CBuildSlot>();
        for (int i = 0; i < BUILDING_COUNT; ++i)
        {
            CBuildSlot slot = CGameUtility.find_in(city_panel, string.Format("house{0:D2}", i + 1)).AddComponent<CBuildSlot>();
            // Each slot reports its 0-based index to on_build.
            slot.initialize(i, on_build);
            slots.Add(slot);
        }
        price_info = city_panel.AddComponent<CBuyCityPriceInfoUI>();
        cityname_ui = CGameUtility.find_in(city_panel, "img_location").GetComponent<UILabel>();
        impulse_buy_img = CGameUtility.find_in(city_panel, "stamp_x2_buy");
        CGameUtility.add_button_event(CGameUtility.find_in(city_panel, "Button_close"), gameObject, "on_cancel");
        starcard_option = CGameUtility.find_in(gameObject, "starcard_option").AddComponent<CBuycityOptionStarcardFeatureUI>();

        resort_ui = CGameUtility.find_in(gameObject, "buy_resort").AddComponent<CBuyIslandUI>();

        starcity_ui = CGameUtility.find_in(gameObject, "build_starcity").AddComponent<CBuildStartCityUI>();
        // The star city close button also leads to on_cancel.
        CGameUtility.add_button_event(CGameUtility.find_in(starcity_ui.gameObject, "Button_close"), gameObject, "on_cancel");
    }

    // built[i] 가 1 인 칸은 이미 지어졌다. buy_costs, tollcosts 는 칸마다의 값.
    public void show_buying(RefBlock block, List<byte> built, List<long> buy_costs, List<long> tollcosts,
        long player_money, float stat_discount_ratio, float actioncard_discount_ratio, bool is_impulse, CCreditCard card)
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_BUY_CITY, true);
        is_asking_starcity = false;
        starcity_ui.set_visible(false);

        // The count of built levels picks the next level: with built 1, 1, 0, 0, the resort is
        // offered at index 2 of both cost lists.
        byte built_count = (byte)built.FindAll((byte flag) => flag == 1).Count;
        if (block.feature_type == FEATURE.Resort)
        {
            NGUITools.SetActive(city_panel, false);
            resort_ui.set_visible(true);
            resort_ui.refresh(block, tollcosts[built_count], buy_costs[built_count], CBuyIslandUI.BUY_TYPE.BUY, player_money,
                stat_discount_ratio, actioncard_discount_ratio, is_impulse, FEATURE.Resort, built_count);
            return;
        }

        resort_ui.set_visible(false);
        NGUITools.SetActive(city_panel, true);
        cityname_ui.text = block.block_name;
        NGUITools.SetActive(impulse_buy_img, is_impulse);

        // 한 칸을 누르면 그 칸까지 모두 지으므로, 비용과 통행료는 누적값이다.
        long price = 0;
        long tollcost = 0;
        // For example, built 1,0,0,0, costs 100,200,300,400, tolls 10,20,30,40 and build_limit 3
        // give slot 1 at 200 and 30 and slot 2 at 500 and 60, while slots 0 and 3 are hidden.
        for (int i = 0; i < slots.Count; ++i)
        {
            // The toll adds up over every slot, built or not, but the price only over slots still
            // to build.
            tollcost += tollcosts[i];
            if (built[i] == 1 || i >= block.build_limit)
            {
                NGUITools.SetActive(slots[i].gameObject, false);
                continue;
            }
            price += buy_costs[i];
            NGUITools.SetActive(slots[i].gameObject, true);
            slots[i].change_buildstate(BUILD_STATE.NOT_BUILD);
            slots[i].set_buycost_val(CGameUtility.convert_to_comma(price), CGameUtility.convert_to_comma(tollcost));
        }

        price_info.refresh_option(block);
        price_info.refresh_user_gamemoney(player_money);
        price_info.refresh_stat_discount_ratio(stat_discount_ratio);
        price_info.refresh_actioncard_discount_ratio(actioncard_discount_ratio);
        price_info.refresh_current_tollcost(built, tollcosts);
        starcard_option.refresh(card);
    }

    // WANTTO_UPGRADE_TO_STARCITY: long price, long tollcost (스타시티가 된 뒤의 통행료)
    // 답: send_upgrade_to_starcity (서버는 BUY_CITY_ACK 로 끝낸다)
    public void show_building_starcity(CPacketParser parser)
    {
        // Values are read in the order the server pushed them: price first, then toll.
        long price = (long)parser.pop();
        long tollcost = (long)parser.pop();

        is_asking_starcity = true;
        starcity_ui.refresh(price, tollcost);
        starcity_ui.set_visible(true);
        CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.run_decision_timeout(UISTATE.POPUP_BUY_CITY, PLAY_DATA_TYPE.BUY_CITY_ACK);
    }

    // 스타시티를 보일 때 도시 / 리조트 쪽을 숨긴다.
    public void hide()
    {
        NGUITools.SetActive(city_panel, false);
        resort_ui.set_visible(false);
    }

    public void close()
    {
        // Stops the running timeouts so that none fires after the popup has been answered.
        CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.TimeoutRunner.stop_all();
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_BUY_CITY, false);
    }

    private void on_build(int slot_index)
    {
        close();
        // Slot indexes are 0-based and the request is 1-based: the third house sends 3.
        CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_buycity_req(slot_index + 1);
    }

    private void on_cancel()
    {
        close();
        if (is_asking_starcity)
        {
            // The star city question is answered through starcity_ui rather than by a cancel
            // request.
            starcity_ui.on_cancel_building();
        }
        else
        {
            CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_cancel_buycity_req();
        }
    }

    // 시간이 다 되면 사지 않는다.
    public void autoselect()
    {
        on_cancel();
    }
}
