/*
 * Maps a strongbox index to the dice slot where that side's dice start; one map is built per
 * battle style.
 */
using BATTLE_STYLE = MarbleGameServer.Enums.SELECTABLES.BATTLE_STYLE;
using System.Collections.Generic;
using MarbleGameServer;

using UnityEngine;

public class CDiceBeginPosition
{
    private Dictionary<byte, byte> dice_begin_slot_position_by_strongbox;

    public CDiceBeginPosition(BATTLE_STYLE style)
    {
        dice_begin_slot_position_by_strongbox = new Dictionary<byte, byte>();

        // Team sharing has two strongboxes, with 0 mapped to slot 3 and 1 mapped to slot 2; every
        // other style maps indexes 0 to 3 to the same slot number.
        if (style == BATTLE_STYLE.TEAM_SHARING_ASSETS)
        {
            dice_begin_slot_position_by_strongbox.Add(0, 3);
            dice_begin_slot_position_by_strongbox.Add(1, 2);
        }
        else
        {
            dice_begin_slot_position_by_strongbox.Add(0, 0);
            dice_begin_slot_position_by_strongbox.Add(1, 1);
            dice_begin_slot_position_by_strongbox.Add(2, 2);
            dice_begin_slot_position_by_strongbox.Add(3, 3);
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException for an index outside the style's map, for example 2 under team
    /// sharing.
    /// </summary>
    public byte get_slot_position(byte strongbox_index)
    {
        return dice_begin_slot_position_by_strongbox[strongbox_index];
    }
}
