/*
 * Pops up a price board over a city's tile on the main board, showing either its toll or its sale
 * worth as computed by the board manager. Boards come from a pooled popup manager, and hide_all
 * returns all of them to the pool.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CSinglePriceBoardManager : CSingletonMonobehaviour<CSinglePriceBoardManager> {
	public void show_priceboard(CCity city, PRICE_TYPE price_type, float option_ratio) {
		// Any price type other than the two handled below leaves the cost at 0.
		long cost = 0;
		switch(price_type) {
		case PRICE_TYPE.TOLLCOST:
			cost = CSingletonMonobehaviour<CGameBoardManager>.Instance.calc_tollcosts(city);
			break;
		case PRICE_TYPE.WORTHCOST_FOR_SALE:
			cost = CSingletonMonobehaviour<CGameBoardManager>.Instance.calc_worthcost_for_sale_with_option(city, option_ratio);
			break;
		}
		var block_number = city.RefCity.number;

		CSingletonMonobehaviour<CMultipleUIObjectManager>.Instance.show_city_choice(UISTATE.POPUP_INGAME_CITY_PRICE_BOARD, 
				CSingletonMonobehaviour<CGameBoardManager>.Instance.get_tile(MarbleGameServer.ReferenceData.LOAD_TYPE.main, block_number).transform.position, 
				cost,
				block_number, 
				delegate(GameObject obj) {
					// The delegate receives a GameObject that carries a CCityPriceboard. It clears
					// the board's selection, sets the block number and registers the board with
					// CCityPriceBoardManager under that number.
					var slot = obj.GetComponent<CCityPriceboard>();

					slot.not_selected();
					slot.set_blocknumber(block_number);
					CSingletonMonobehaviour<CCityPriceBoardManager>.Instance.add(block_number, slot);
				});	
	}

	public void hide_all() {
		CSingletonMonobehaviour<CMultipleUIObjectManager>.Instance.restore_all_to_pool(UISTATE.POPUP_INGAME_CITY_PRICE_BOARD);
	}
}
