/*
 * Plays the removal of a player's cities sent in a packet: the camera switches to top view, then a
 * coroutine locks the playdata dispatcher, shows a destroy effect at each city's tile and removes
 * the city, and unlocks after a one-second wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using MarbleGameServer;
using MarbleGameServer.ReferenceData;

public class CCityScenarioManager : CSingletonMonobehaviour<CCityScenarioManager>
{
	public void on_remove_player_cities(CPacketParser parser)
	{
		CSingletonMonobehaviour<CCameraUtil>.Instance.change_to_topview();

		StartCoroutine(scenario_remove_cities(parser));
	}

	private IEnumerator scenario_remove_cities(CPacketParser parser)
	{
		CSingleton<CPlaydataDispatcher>.Instance.lock_on();

		// Fields are popped in wire order: player index, city count, then one tile number per
		// city. Reading them in another order would misread the packet.
		byte player_index = (byte)parser.pop();
		byte count = (byte)parser.pop();
		
		List<short> cities = new List<short>();
		for (byte i = 0; i < count; i++)
		{
			cities.Add((Int16)parser.pop());
		}
		
		// The sell vibe plays once for the whole batch, not once per city.
		CSingletonMonobehaviour<CGameVibeManager>.Instance.vibe(VIBE_CODES.vibe_sell_city, player_index, 0);

		foreach (Int16 number in cities)
		{
			Vector3 pos = CSingletonMonobehaviour<CGameBoardManager>.Instance.get_tile(LOAD_TYPE.main, number).transform.position;
			
			CSingletonMonobehaviour<CEffectManager>.Instance.play("DESTROY_OBJECT", pos);
			
			CSingletonMonobehaviour<CGameBoardManager>.Instance.remove_city(number);
		}

		yield return new WaitForSeconds(1.0f);

		CSingleton<CPlaydataDispatcher>.Instance.unlock();
	}
}
