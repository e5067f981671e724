using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MarbleGameServer.ReferenceData;

// The game's loaded art: the common battle objects (children of Export/GameResources, named after their RESOURCE_TYPE),
// the bundles the start downloads (a board by its map code, a character by its resource name) and the board of the battle.
public class CResourceLoader
{
    public const int MAX_MONEYBOX_STACK = 5;

    Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
    GameObject board;

    public static CResourceLoader get_loader()
    {
        return CSingleton<CResourceLoader>.Instance;
    }

    public CResourceLoader()
    {
        GameResources = new Dictionary<RESOURCE_TYPE, GameObject>();
        GameObject root = (GameObject)GameObject.Instantiate(Resources.Load("Export/GameResources"));
        foreach (RESOURCE_TYPE type in Enum.GetValues(typeof(RESOURCE_TYPE)))
        {
            GameObject obj = root.transform.Find(type.ToString()).gameObject;
            obj.SetActive(false);
            GameResources.Add(type, obj);
        }

        movingblock_side_materials = new Dictionary<RefMovingBlock.MOVING_SIDE, Material>();
        foreach (RefMovingBlock.MOVING_SIDE side in Enum.GetValues(typeof(RefMovingBlock.MOVING_SIDE)))
        {
            movingblock_side_materials.Add(side, Resources.Load("Materials/movingblock_" + side, typeof(Material)) as Material);
        }

        playerstatus_frame_materials = new Dictionary<byte, Material>();
        for (byte i = 0; i < CPlayerManager.MAX_PLAYER; ++i)
        {
            playerstatus_frame_materials.Add(i, Resources.Load(string.Format("Materials/playerstatus_frame_{0:D2}", i + 1), typeof(Material)) as Material);
        }

        CharResources = new Dictionary<short, AssetBundle>();
    }

    public Dictionary<RESOURCE_TYPE, GameObject> GameResources { get; private set; }
    public Dictionary<short, AssetBundle> CharResources { get; private set; }
    public Dictionary<RefMovingBlock.MOVING_SIDE, Material> movingblock_side_materials { get; private set; }
    // the frame of the status panel over a player, by alliance
    public Dictionary<byte, Material> playerstatus_frame_materials { get; private set; }
    // the tiles of the board of the battle, by road
    public CBlockSet block_set { get; private set; }
    public CBuildingObjectContainer buildings { get; private set; }

    // a bundle that CDownloadManager.DownloadAndCache downloaded, by its file name
    public void add_bundle(string name, AssetBundle bundle)
    {
        bundles[name] = bundle;
        CSingletonMonobehaviour<CGameReferences>.Instance.characters_list.ForEach(refchar =>
        {
            if (refchar.resource == name)
            {
                CharResources[refchar.id] = bundle;
            }
        });
    }

    // the board of map_code from its bundle: its tiles (children named after their road and block number, main_00, ...)
    // and its buildings ({map_code}_{feature}{grade:D2}, a grade per building slot)
    public IEnumerator load_board(string map_code)
    {
        if (board != null)
        {
            GameObject.Destroy(board);
        }
        AssetBundle bundle = bundles[map_code];
        board = (GameObject)GameObject.Instantiate(bundle.Load(map_code));
        yield return 0;

        CBlockDatas block_datas = CSingletonMonobehaviour<CGameReferences>.Instance.dataset_by_mapstyle[map_code].block_datas;
        block_set = new CBlockSet();
        foreach (KeyValuePair<LOAD_TYPE, List<RefBlock>> kvp in block_datas.ref_blocks)
        {
            block_set.create(kvp.Key);
            foreach (RefBlock block in kvp.Value.OrderBy(obj => obj.number))
            {
                GameObject tile = board.transform.Find(string.Format("{0}_{1:D2}", kvp.Key, block.number)).gameObject;
                tile.AddComponent<CObjectCustomData>().index = block.number;
                tile.AddComponent<CBlockTouch>();
                block_set.add_tile(kvp.Key, tile, block.number);
            }
        }
        yield return 0;

        buildings = new CBuildingObjectContainer();
        foreach (FEATURE feature in new FEATURE[] { FEATURE.City, FEATURE.Island, FEATURE.Resort })
        {
            int grades = block_datas.ref_blocks[LOAD_TYPE.main]
                .Where(obj => obj.feature_type == feature)
                .Select(obj => (int)obj.build_limit)
                .DefaultIfEmpty(0).Max();
            for (int i = 0; i < grades; ++i)
            {
                buildings.load_from_bundle(bundle, string.Format("{0}_{1}{2:D2}", map_code, feature, i + 1), feature);
            }
            yield return 0;
        }
    }
}
