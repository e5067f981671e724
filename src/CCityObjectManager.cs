/*
 * Keeps the scene's building objects in step with the city records. A refresh returns the objects
 * of matched or no-longer-owned blocks to the shared pool, then takes fresh ones for every built
 * slot of each matched city.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.ReferenceData;

// The building objects standing on the owned blocks, as CCityManager records them: one per built slot, by slot grade.
public class CCityObjectManager
{
    /// <summary>
    /// Block number, then slot index, then the object placed for that slot.
    /// </summary>
    Dictionary<short, Dictionary<int, GameObject>> standing = new Dictionary<short, Dictionary<int, GameObject>>();

    public void refresh(CPlayer player)
    {
        refresh_where(city => city.StrongboxIndex == player.StrongboxIndex);
    }

    public void refresh_all()
    {
        refresh_where(city => true);
    }

    // rebuilds the matched cities and takes back the objects of blocks nobody owns any more
    void refresh_where(Predicate<CCity> matched)
    {
        CGameBoardManager board = CSingletonMonobehaviour<CGameBoardManager>.Instance;
        CBuildingObjectContainer buildings = CResourceLoader.get_loader().buildings;
        Dictionary<short, CCity> cities = board.Citymanager.get_all_cities();

        // A copy of the keys, since entries are removed during the loop.
        foreach (short number in new List<short>(standing.Keys))
        {
            // Blocks still owned but not matched keep their objects; for example, refresh(player)
            // leaves another owner's buildings standing.
            if (cities.ContainsKey(number) && !matched(cities[number]))
            {
                continue;
            }
            // The pool is keyed by the block's feature and the slot index.
            FEATURE feature = board.find_block(LOAD_TYPE.main, number).feature_type;
            foreach (KeyValuePair<int, GameObject> kvp in standing[number])
            {
                kvp.Value.SetActive(false);
                buildings.push(kvp.Value, feature, kvp.Key);
            }
            standing.Remove(number);
        }

        // Every matched city was cleared above, so adding it again cannot collide with an old key.
        foreach (CCity city in cities.Values)
        {
            if (!matched(city))
            {
                continue;
            }
            short number = city.RefCity.number;
            Transform tile = board.get_tile(LOAD_TYPE.main, number).transform;
            Dictionary<int, GameObject> objects = new Dictionary<int, GameObject>();
            // A slot's index doubles as the building's grade in the pool.
            for (byte i = 0; i < city.BuiltObjects.Count; ++i)
            {
                if (!city.is_built(i))
                {
                    continue;
                }
                GameObject obj = buildings.pop(city.RefCity.feature_type, i);
                obj.transform.position = tile.position;
                // Turns the pool's source rotation to face away from the board's middle, as the
                // block does.
                obj.transform.rotation = Quaternion.AngleAxis(CGameBoardManager.get_block_angle(number), Vector3.up) * buildings.source_rotation;
                obj.SetActive(true);
                objects.Add(i, obj);
            }
            standing.Add(number, objects);
        }
    }
}
