/*
 * Lets a player who is short of toll money choose cities to sell. show stores the player, the
 * amount owed and the price ratio, clears the earlier choice, and calls refresh_ui. refresh_ui
 * shows a sale price board over each of the player's cities and routes block touches to
 * on_touch_block. Each touch recomputes the chosen sum, and the ok button is active only while
 * that sum covers the debt. Every exit, whether ok, bankruptcy or autoselect, calls close first to
 * stop the timeouts, end block touch and hide the boards, and only then sends its packet.
 */
using System.Collections.Generic;
using UnityEngine;

// 통행료가 모자랄 때 팔 도시를 고르는 팝업 (POPUP_SELL_CITY)
// 내 도시마다 판매가 보드가 뜨고, 보드를 누르면 고르거나 고르기를 푼다.
// 답: PLAY_DATA, CHOICE_CITY, CHOICE_CITY_TYPE.FOR_TOLLCOST, byte n, n × short 팔 도시 (또는 파산: INSOLVENCY_REQ)
public class CSellCityUI : MonoBehaviour
{
    private UILabel need_money_ui;
    private UILabel selected_money_ui;
    private GameObject ok_button;

    private CPlayer player;
    private long money_to_pay;
    private float option_ratio;
    private List<short> selected_cities;

    void Awake()
    {
        need_money_ui = CGameUtility.find_in(gameObject, "num_need").GetComponent<UILabel>();
        selected_money_ui = CGameUtility.find_in(gameObject, "num_sell").GetComponent<UILabel>();
        ok_button = CGameUtility.find_in(gameObject, "Button_ok");
        CGameUtility.add_button_event(ok_button, gameObject, "on_ok");
        selected_cities = new List<short>();
    }

    public void show(CPlayer player, long money_to_pay, float option_ratio)
    {
        this.player = player;
        this.money_to_pay = money_to_pay;
        this.option_ratio = option_ratio;
        // Clearing keeps a choice from an earlier toll out of this one.
        selected_cities.Clear();

        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_SELL_CITY, true);
        refresh_ui();
    }

    public void refresh_ui()
    {
        CSingletonMonobehaviour<CSinglePriceBoardManager>.Instance.hide_all();
        my_cities().ForEach((CCity city) =>
        {
            CSingletonMonobehaviour<CSinglePriceBoardManager>.Instance.show_priceboard(city, PRICE_TYPE.WORTHCOST_FOR_SALE, option_ratio);
        });
        CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.BlockControllerUI.begin(on_touch_block);

        need_money_ui.text = CGameUtility.convert_to_comma(money_to_pay);
        long selected_money = calc_selected_money();
        selected_money_ui.text = CGameUtility.convert_to_comma(selected_money);
        // For example, with 100 owed and chosen cities worth 60 and 30, ok stays hidden; choosing
        // one more city worth 20 makes 110 and shows it.
        NGUITools.SetActive(ok_button, selected_money >= money_to_pay);
    }

    private List<CCity> my_cities()
    {
        return CSingletonMonobehaviour<CGameBoardManager>.Instance.Citymanager.get_players_cities(player);
    }

    private long calc_selected_money()
    {
        long sum = 0;
        my_cities().ForEach((CCity city) =>
        {
            // The sum runs over the player's current cities, so a chosen number that is not among
            // them adds nothing.
            if (selected_cities.Contains(city.RefCity.number))
            {
                sum += CSingletonMonobehaviour<CGameBoardManager>.Instance.calc_worthcost_for_sale_with_option(city, option_ratio);
            }
        });
        return sum;
    }

    private void on_touch_block(short block_number)
    {
        // Touches on blocks that are not the player's cities are ignored.
        if (!my_cities().Exists((CCity city) => city.RefCity.number == block_number))
        {
            return;
        }

        // A touch toggles the city: a second touch on the same city removes it.
        if (selected_cities.Contains(block_number))
        {
            selected_cities.Remove(block_number);
        }
        else
        {
            selected_cities.Add(block_number);
        }

        long selected_money = calc_selected_money();
        selected_money_ui.text = CGameUtility.convert_to_comma(selected_money);
        NGUITools.SetActive(ok_button, selected_money >= money_to_pay);
    }

    private void on_ok()
    {
        close();
        CPacket packet = CPacket.create(PROTOCOL.PLAY_DATA);
        packet.push(PLAY_DATA_TYPE.CHOICE_CITY);
        packet.push(CHOICE_CITY_TYPE.FOR_TOLLCOST);
        // The count is sent as one byte, followed by the city numbers in the order they were
        // chosen.
        packet.push((byte)selected_cities.Count);
        selected_cities.ForEach((short number) => { packet.push(number); });
        packet.send();
    }

    // CPopupIngameInsolvency 에서 파산을 골랐다.
    public void on_insolvency_req()
    {
        close();
        CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_insolvency_req();
    }

    // 시간이 다 되면 앞에서부터 모자란 돈이 찰 때까지 팔고, 다 팔아도 모자라면 파산한다.
    public void autoselect()
    {
        selected_cities.Clear();
        // The player's cities are added in list order until the sum covers the debt. For example,
        // with 100 owed and cities worth 60, 50 and 30, the first two are added to make 110, and
        // the third is skipped because 110 is no longer short.
        my_cities().ForEach((CCity city) =>
        {
            if (calc_selected_money() < money_to_pay)
            {
                selected_cities.Add(city.RefCity.number);
            }
        });

        // The sum is still short only when every city was added; in that case the player goes
        // bankrupt instead of selling.
        if (calc_selected_money() < money_to_pay)
        {
            on_insolvency_req();
            return;
        }
        on_ok();
    }

    private void close()
    {
        CBattlePlayUI play_ui = CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui;
        play_ui.TimeoutRunner.stop_all();
        play_ui.BlockControllerUI.end();
        CSingletonMonobehaviour<CSinglePriceBoardManager>.Instance.hide_all();
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_SELL_CITY, false);
    }
}
