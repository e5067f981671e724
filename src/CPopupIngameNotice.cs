/*
 * Short-lived notice sprites drawn over the board. show picks a sprite for a player notice type,
 * places a pooled popup over that player's piece, follows the piece every frame, and returns the
 * popup to the pool after one second. show_with_blockinfo asks the pooled object manager to show
 * one popup per listed block at the tile's position, and sets each popup's sprite.
 */
using UnityEngine;
using System.Collections;
using MarbleGameServer.ReferenceData;
using System.Collections.Generic;
using NetData;

public class CPopupIngameNotice : MonoBehaviour
{
	UISprite img_main;

	void Awake()
	{
		img_main = CGameUtility.find_in(gameObject, "img_main").GetComponent<UISprite>();		
	}

	// [static show]
	public static void show(JUST_NOTICE_SUB_TYPE sub_type, JUST_NOTICE_TYPE notice_type, byte player_index)
	{
		// Only player notices with a sprite mapped for their type are shown; any other call
		// returns silently.
		if(sub_type != JUST_NOTICE_SUB_TYPE.PLAYER)
			return;

		if(!CSingleton<HardcodingDatas>.Instance.player_notice_sprite_names.ContainsKey(notice_type))
			return;

		string sprite_name = CSingleton<HardcodingDatas>.Instance.player_notice_sprite_names[notice_type];

		GameObject obj = CSingletonMonobehaviour<CMultipleUIObjectManager>.Instance.pop(UISTATE.POPUP_INGAME_BLOCK_STATE_CHANGED);
		NGUITools.SetActive(obj, true);
		CPopupIngameNotice inst = obj.GetComponent<CPopupIngameNotice>();
		CPlayer player = CSingleton<CPlayerManager>.Instance.get_player(player_index);
		inst.refresh(player, sprite_name);
	}

	public void refresh(CPlayer player, string sprite_name)
	{
		img_main.spriteName = sprite_name;
		img_main.MakePixelPerfect();
				
		// Pooled objects are reused, so an earlier follow loop or return timer would otherwise
		// keep moving this object or send it back to the pool early.
		StopAllCoroutines();
		StartCoroutine(update_position(player));

		StartCoroutine(CHelper.waiting_and(1f, ()=>{
			CSingletonMonobehaviour<CMultipleUIObjectManager>.Instance.restore_to_pool_immediately(UISTATE.POPUP_INGAME_BLOCK_STATE_CHANGED, gameObject);
		}));
	}

	private IEnumerator update_position(CPlayer player)
	{
		while(true)
		{
			CUIManager.get_uimanager().set_position_on_screen(gameObject, player.transform.position);
			// Yielding 0 waits one frame, so the position updates every frame until the coroutine
			// is stopped.
			yield return 0;
		}
	}

	public static void show_with_blockinfo(string sprite_name, List<short> block_numbers)
	{
		block_numbers.ForEach((number)=>{

			Vector3 position = CSingletonMonobehaviour<CGameBoardManager>.Instance.get_tile(MarbleGameServer.ReferenceData.LOAD_TYPE.main, number).transform.position;
			// The refresh runs inside the callback, on whichever object the manager supplies.
			CSingletonMonobehaviour<CMultipleUIObjectManager>.Instance.show_by_citystatus(UISTATE.POPUP_INGAME_BLOCK_STATE_CHANGED, position, number, (obj)=>{
				CPopupIngameNotice inst = obj.GetComponent<CPopupIngameNotice>();
				inst.refresh_blockinfo(number, sprite_name);
			});
		});
	}

	public void refresh_blockinfo(short block_number, string sprite_name)
	{
		Debug.Log("refresh blockinfo. number:" + block_number + ",  sprite name:" + sprite_name);

		img_main.spriteName = sprite_name;
		img_main.MakePixelPerfect();
		NGUITools.SetActive(gameObject, true);
	}
	
	private IEnumerator update_position(short block_number)
	{
		GameObject block = CSingletonMonobehaviour<CGameBoardManager>.Instance.get_tile(MarbleGameServer.ReferenceData.LOAD_TYPE.main, block_number);
		while(true)
		{
			CUIManager.get_uimanager().set_position_on_screen(gameObject, block.transform.localPosition);
			yield return 0;
		}
	}
}
