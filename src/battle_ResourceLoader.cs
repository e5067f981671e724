/*
 * Holds two small immutable value sets. CPyramidMaterial pairs a team colour reference row with a
 * material and matches that row by battle style, player index and alliance index. CGameResultColor
 * groups the rank, nickname and money colours used on a result line.
 */
using BATTLE_STYLE = MarbleGameServer.Enums.SELECTABLES.BATTLE_STYLE;
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CPyramidMaterial
{
    private RefTeamColorUI refteamcolor;

    public CPyramidMaterial(RefTeamColorUI refteamcolor, Material material)
    {
        this.refteamcolor = refteamcolor;
        this.material = material;
    }

    public Material material
    {
        get;
        private set;
    }

    /// <summary>
    /// Returns true only when all three values equal the wrapped reference row.
    /// </summary>
    public bool is_same(BATTLE_STYLE battle_style, byte player_index, byte alliance_index)
    {
        return refteamcolor.battle_style == battle_style &&
            refteamcolor.player_index == player_index &&
            refteamcolor.alliance_index == alliance_index;
    }
}

public class CGameResultColor
{
    public CGameResultColor(Color rank, Color nickname, Color money)
    {
        this.rank = rank;
        this.nickname = nickname;
        this.money = money;
    }

    public Color rank
    {
        get;
        private set;
    }

    public Color nickname
    {
        get;
        private set;
    }

    public Color money
    {
        get;
        private set;
    }
}
