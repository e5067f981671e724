/*
 * Popup that shows a board block's name, its toll, and the cost to build each of up to four
 * building levels. show makes it visible and draws default costs, then redraws with the real toll
 * and marks built levels as bought when the city manager reports an owner. A left mouse press
 * closes it. CBuildingInfoSlotUI drives one slot, switching between a priced entry and a bought
 * marker.
 */
using UnityEngine;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;
using NetData;

//
// 게임에서 기본으로 표시되는 도시 정보와 버튼을 클릭했을 때 표시되는 상세 도시 정보 UI
//
public class CPopupIngameCityInfo : MonoBehaviour
{
	private UILabel img_location;
	private List<CBuildingInfoSlotUI> slots;
	private UILabel tollcost_ui;

	void Awake()
	{
		img_location = CGameUtility.find_in(gameObject, "img_location").GetComponent<UILabel>();
		slots = new List<CBuildingInfoSlotUI>();
		// Four slots are bound, and the refresh loops index them by level, so build_limit is
		// expected to be at most four.
		for(int i = 0; i < 4; ++ i)
		{
			GameObject slot = CGameUtility.find_in(gameObject, string.Format("slot{0:D2}", (i + 1))); 

			slots.Add(slot.AddComponent<CBuildingInfoSlotUI>());
		}
		tollcost_ui = CGameUtility.find_in(gameObject, "cost_toll_num").GetComponent<UILabel>();
	}

	private void make_slots_to_hidden()
	{
		slots.ForEach((obj)=>
		{
			obj.hide();
		});
	}

	public void refresh(RefBlock refblock)
	{
		img_location.text = refblock.block_name;

		refresh_default_city_info(refblock);
	}

	private void refresh_default_city_info(RefBlock refblock)
	{
		// An unowned block shows a toll of zero, and slots beyond build_limit stay hidden.
		tollcost_ui.text = "0";
		make_slots_to_hidden();
		List<long> buycosts = CSingletonMonobehaviour<CGameBoardManager>.Instance.calc_buycosts(refblock);

		long accumulated_buycost = 0;
		for(int i = 0; i < refblock.build_limit; ++ i)
		{
			// Costs accumulate: with buycosts 100, 200, 300 the slots show 100, 300, 600, the
			// total needed to build up through that level.
			accumulated_buycost += buycosts[i];
			slots[i].refresh(true, accumulated_buycost); 
		}
	}

	public void refresh_exist_owner_cityinfo(CCity city)
	{
		long tollcost = CSingletonMonobehaviour<CGameBoardManager>.Instance.calc_tollcosts(city);
		tollcost_ui.text = CGameUtility.convert_to_comma(tollcost);

		make_slots_to_hidden();

		List<long> buycosts = CSingletonMonobehaviour<CGameBoardManager>.Instance.calc_buycosts(city.RefCity);

		long accumulated_buycost = 0;
		for(int i = 0; i < city.RefCity.build_limit; ++ i)
		{
			// A built level shows the bought marker and adds nothing. With costs 100, 200, 300 and
			// level 0 built, the slots show bought, 200, 500.
			if(city.is_built((byte)i))
			{
				slots[i].refresh(false, 0);
				continue;
			}

			accumulated_buycost += buycosts[i];
			slots[i].refresh(true, accumulated_buycost); 
		}
	}

	void Update()
	{
		// Update runs only while the popup is active, so a left press anywhere closes an open
		// popup.
		if(Input.GetMouseButtonDown(0))
		{
			close();
		}
	}

	private void close()
	{
		CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_CITY_DETAIL_INFO, false);
	}

	public void close_from_other()
	{
		if(!gameObject.activeSelf)
			return;

		close();
	}

	public static void show(RefBlock refblock)
	{
		CPopupIngameCityInfo ui = CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_CITY_DETAIL_INFO).GetComponent<CPopupIngameCityInfo>();
		CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_CITY_DETAIL_INFO, true);
		// The default view is drawn first. For an owned city, the owner view then replaces the
		// zero toll and the slot states.
		ui.refresh(refblock);

		// 소유자가 있는 도시일 경우
		CCityManager citymgr = CSingletonMonobehaviour<CGameBoardManager>.Instance.Citymanager;
		if(citymgr.has_owner(refblock.number))
		{
			CCity city = citymgr.get_cityinfo(refblock.number);
			ui.refresh_exist_owner_cityinfo(city);
		}
	}
}

//
// 도시에서 짓는 건물 하나를 나타내는 UI
//  거래 정보도 포함된다
//
public class CBuildingInfoSlotUI : MonoBehaviour
{
	private GameObject bought_text;
	private GameObject img_upto;
	private GameObject build_name;
	private UILabel cost_num;
	private GameObject img_building;

	void Awake()
	{
		bought_text = CGameUtility.find_in(gameObject, "bought_text");
		img_upto = CGameUtility.find_in(gameObject, "img_upto");
		build_name = CGameUtility.find_in(gameObject, "build_name");
		cost_num = CGameUtility.find_in(gameObject, "cost_num").GetComponent<UILabel>();
		img_building = CGameUtility.find_in(gameObject, "Sprite_build");
	}

	/// <summary>
	/// True shows the name, cost and building image for a level still to buy; false shows only the
	/// bought text. img_upto may be absent, so it is null-checked.
	/// </summary>
	private void set_visible(bool is_empty)
	{
		if(is_empty)
		{
			NGUITools.SetActive(bought_text, false);
			if(img_upto != null)
				NGUITools.SetActive(img_upto, true);
			NGUITools.SetActive(build_name, true);
			NGUITools.SetActive(cost_num.gameObject, true);
			NGUITools.SetActive(img_building, true);
		}
		else
		{
			NGUITools.SetActive(bought_text, true);
			if(img_upto != null)
				NGUITools.SetActive(img_upto, false);
			NGUITools.SetActive(build_name, false);
			NGUITools.SetActive(cost_num.gameObject, false);
			NGUITools.SetActive(img_building, false);
		}
	}

	public void hide()
	{
		NGUITools.SetActive(bought_text, false);
		if(img_upto != null)
			NGUITools.SetActive(img_upto, false);
		NGUITools.SetActive(build_name, false);
		NGUITools.SetActive(cost_num.gameObject, false);
		NGUITools.SetActive(img_building, false);
	}

	public void refresh(bool is_empty, long buycost)
	{
		set_visible(is_empty);

		cost_num.text = CGameUtility.convert_to_comma(buycost);
	}
}
