/*
 * Picks a destination block like the base class does, and also marks the chosen block with the
 * moving target until the picker closes.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

// 이동할 블록 고르기 (여행, 스킬 이동): 고른 블록에 이동 표시를 세운다.
public class CChoiceCityTravel : CChoiceCityCommonUI
{
    public override void on_choice_city(short block_number)
    {
        // Non-candidates are rejected before the marker moves.
        if (!candidates.Contains(block_number))
        {
            return;
        }
        base.on_choice_city(block_number);
        CGameBoardManager board = CSingletonMonobehaviour<CGameBoardManager>.Instance;
        board.show_movingtarget(true, board.get_tile(LOAD_TYPE.main, block_number).transform.position);
    }

    protected override void close()
    {
        base.close();
        // The marker is hidden after the base restores the board.
        CSingletonMonobehaviour<CGameBoardManager>.Instance.show_movingtarget(false, Vector3.zero);
    }
}
