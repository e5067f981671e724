/*
 * Renders one VIP benefit as a line of text. The text format is picked from the reference text
 * data by benefit code and then filled with the benefit value.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CSimpleVipOptionPanel : MonoBehaviour {
	private UILabel option_ui;

	private void Awake() {
		option_ui = CGameUtility.find_in(gameObject, "text_vip_detail").GetComponent<UILabel>();
	}

	public void refresh(RefVipData.VIP_BENEFIT_CODE code, short val) {
		string option_format;
		// The discount codes convert the value before formatting it. The two limit codes and every
		// other code print the raw value, each with its own format.
		switch(code) {
		case RefVipData.VIP_BENEFIT_CODE.DISCOUNT_CHANNEL_COST:
		case RefVipData.VIP_BENEFIT_CODE.DISCOUNT_SPECIAL_DICE_COST:
		case RefVipData.VIP_BENEFIT_CODE.DISCOUNT_ACTIONCARD:
		case RefVipData.VIP_BENEFIT_CODE.DISCOUNT_JEWEL_RECIPE:
		case RefVipData.VIP_BENEFIT_CODE.DISCOUNT_CHARACTER_LEVELUP_COST:
		case RefVipData.VIP_BENEFIT_CODE.DISCOUNT_DICE_UPGRADE_COST:
		case RefVipData.VIP_BENEFIT_CODE.DISCOUNT_NORMAL_CHARACTER_GACHA_COST:
		case RefVipData.VIP_BENEFIT_CODE.DISCOUNT_NORMAL_JEWEL_GACHA_COST:
		case RefVipData.VIP_BENEFIT_CODE.DISCOUNT_PREMIUM_CHARACTER_GACHA_COST:
		case RefVipData.VIP_BENEFIT_CODE.DISCOUNT_PREMIUN_JEWEL_GACHA_COST:
			// For example, val 85 gives (100 - 85) / 10.0 = 1.5 and val 80 gives 2.0. The float
			// divisor keeps the fractional part.
			float converted_val = (100 - val) / 10.0f;	//	이 시스템은 간접적인 정수 처리를 하기 때문에, 10이라는 값이 들어왔을 경우에 1.0을 의미한다.
			// has_dec_point on the converted value chooses between the float text format and the
			// whole-number text format.
			if(CMirotraHelper.has_dec_point(converted_val)) {
				option_format = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["VIP_MARK_VIP_DC_FLOAT"].text_format;
			} else {
				option_format = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["VIP_MARK_VIP_DC"].text_format;
			}
			option_ui.text = string.Format(option_format, converted_val);
			break;
		case RefVipData.VIP_BENEFIT_CODE.PLUS_NORMAL_CHARACTER_LIMIT:
		case RefVipData.VIP_BENEFIT_CODE.PLUS_NORMAL_JEWEL_LIMIT:
			option_format = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["VIP_MARK_VIP_LIMIT_UP"].text_format;
			option_ui.text = string.Format(option_format, val);
			break;
		default:
			option_format = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["VIP_MARK_VIP_UP"].text_format;
			option_ui.text = string.Format(option_format, val);
			break;
		}
	}
}
