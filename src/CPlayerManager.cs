/*
 * Makes and recycles the 3D character objects of a battle. Objects are pooled per character id in
 * stacks: create_player reuses a hidden one or builds a new one from the character's asset bundle,
 * and back_to_pool hides it and stacks it again. set_players is a coroutine that returns the
 * current players to the pool, then builds one player per slot each frame and wires in its
 * strongbox, dice and battle data. get_player and get_players read the result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.BattlePlay;
using MarbleGameServer.ReferenceData;

// The 3D players: a pool of character objects (made from the character's bundle) and the players of the battle.
public class CPlayerManager
{
    public const byte MAX_PLAYER = 4;

    /// <summary>
    /// Keyed by character id; objects are kept hidden while they sit in the pool.
    /// </summary>
    Dictionary<short, Stack<CPlayer>> pool = new Dictionary<short, Stack<CPlayer>>();
    List<CPlayer> players = new List<CPlayer>();
    // teammates who share their assets share a strongbox
    Dictionary<byte, CStrongBox> strongboxes = new Dictionary<byte, CStrongBox>();

    public CPlayer create_player(short char_id, byte player_index)
    {
        CPlayer player;
        if (pool.ContainsKey(char_id) && pool[char_id].Count > 0)
        {
            player = pool[char_id].Pop();
            player.gameObject.SetActive(true);
        }
        else
        {
            RefCharacter refchar = CSingletonMonobehaviour<CGameReferences>.Instance.characters[char_id];
            AssetBundle bundle = CResourceLoader.get_loader().CharResources[char_id];
            GameObject obj = (GameObject)GameObject.Instantiate(bundle.Load(refchar.resource));
            obj.AddComponent<CPlayerMover>();
            player = obj.AddComponent<CPlayer>();
            // initialize comes before the face component is added, because CPlayerFace's Awake
            // reads RefChar.
            player.initialize(char_id);
            player.load_animations();
            bool has_face = player.has_face_material(bundle);
            player.initialize_transparent(bundle, has_face);
            if (has_face)
            {
                obj.AddComponent<CPlayerFace>();
            }
            // The model needs a child named "pet".
            player.set_petobj(obj.transform.Find("pet").gameObject);
        }
        player.set_index(player_index);
        return player;
    }

    public void back_to_pool(CPlayer player)
    {
        short char_id = player.RefChar.id;
        if (!pool.ContainsKey(char_id))
        {
            pool.Add(char_id, new Stack<CPlayer>());
        }
        player.gameObject.SetActive(false);
        pool[char_id].Push(player);
    }

    public void show_pool_state()
    {
        foreach (KeyValuePair<short, Stack<CPlayer>> kvp in pool)
        {
            Debug.Log(string.Format("player pool: character {0}, {1} ready", kvp.Key, kvp.Value.Count));
        }
        Debug.Log(string.Format("player pool: {0} in battle", players.Count));
    }

    // the players of the room, one a frame
    public IEnumerator set_players(List<CPlayerSlot> slots)
    {
        // The previous players go back to the pool first, so the new room can reuse their objects.
        players.ForEach(back_to_pool);
        players.Clear();
        strongboxes.Clear();

        foreach (CPlayerSlot slot in slots)
        {
            CPlayer player = create_player(slot.refchar_id, slot.player_index);
            player.transform.localScale = Vector3.one;
            // Slots with the same strongbox_index share one box: indexes 0, 0, 1 give two boxes,
            // with the first two players sharing one.
            if (!strongboxes.ContainsKey(slot.strongbox_index))
            {
                strongboxes.Add(slot.strongbox_index, new CStrongBox());
            }
            player.set_slottype(slot.state);
            player.set_uislot_index(slot.player_index);
            player.set_strongbox(strongboxes[slot.strongbox_index], slot.strongbox_index, slot.alliance_index);
            // The dice item's group_id picks the dice reference.
            player.set_dice(CSingletonMonobehaviour<CGameReferences>.Instance.ref_dices[
                CSingletonMonobehaviour<CGameReferences>.Instance.ref_items[slot.refdiceitem_id].group_id]);
            player.set_creditcard_instance(slot.card);
            player.set_player_character(slot.character);
            player.set_player_dice(slot.dice);
            player.reset_battle_info();
            player.set_visible(true);
            players.Add(player);
            // Waits a frame after each player, so the list fills over several frames.
            yield return 0;
        }
    }

    public CPlayer get_player(byte player_index)
    {
        // Returns null when no player has that index.
        return players.Find(obj => obj.PlayerIndex == player_index);
    }

    public List<CPlayer> get_players()
    {
        // Returns the live list, not a copy; set_players clears and refills it.
        return players;
    }
}
