/*
 * Draws one star card's frame: background and grade sprites, plus a character image and bar when
 * the card has a skill option. A null card hides the whole frame. The max marker and the main-card
 * check are checked for null before use.
 */
using UnityEngine;

using MarbleGameServer.ReferenceData;
using MarbleGameServer.BattlePlay.CreditCard;

public class CStarcardFrame : MonoBehaviour {
	private GameObject bar;
	private UISprite starcard_bg;
	private UISprite starcard_grade;
	private UISprite starcard_char_img;
	private GameObject maximg;
	private GameObject main_card;
	private GameObject blank_img;

	private void Awake() {
		bar = CGameUtility.find_in(gameObject, "starcard_bar");
		starcard_bg = CGameUtility.find_in(gameObject, "starcard_bg").GetComponent<UISprite>();
		starcard_grade = CGameUtility.find_in(gameObject, "starcard_grade").GetComponent<UISprite>();
		starcard_char_img = CGameUtility.find_in(gameObject, "starcard_char_img").GetComponent<UISprite>();

		maximg = CGameUtility.find_in(gameObject, "starcard_max");
		main_card = CGameUtility.find_in(gameObject, "starcard_check");
	}

	public void refresh(CCreditCard card) {
		// 카드가 없으면 꺼야돼.
		if(card == null) {
			NGUITools.SetActive(gameObject, false);
			return;
		}
		NGUITools.SetActive(gameObject, true);
		starcard_bg.spriteName = card.refcredit_info.resource_bg;
		starcard_grade.spriteName = card.refcredit_info.resource_grade;

		if(card.has_skillop()) {
			NGUITools.SetActive(bar, true);

			var res_file = CSingletonMonobehaviour<CGameReferences>.Instance.characters[card.refcharskill_op.ref_char_id].resource;
			// For example, a character resource "abc" gives the sprite "abc_c".
			starcard_char_img.spriteName = string.Format("{0}_c", res_file);
			NGUITools.SetActive(starcard_char_img.gameObject, true);
		} else {
			NGUITools.SetActive(bar, false);
			NGUITools.SetActive(starcard_char_img.gameObject, false);
		}

		if(maximg != null) {
			// The max marker follows CCreditCardUtil's is_max_ability result for this card.
			var visible_max = CSingleton<CCreditCardUtil>.Instance.is_max_ability(card);
			NGUITools.SetActive(maximg, visible_max);
		}

		// refresh always switches the main-card check off, so set_activeitem must be called after
		// refresh to show it.
		if(main_card != null) {
			NGUITools.SetActive(main_card, false);
		}
	}

	public void set_activeitem(bool visible) {
		if(main_card != null) {
			NGUITools.SetActive(main_card, visible);
		}
	}

}
