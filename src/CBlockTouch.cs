using UnityEngine;

// A tile of the board: NGUI's click on its collider chooses its block, while a city choice is open (CBlockControllerUI).
public class CBlockTouch : MonoBehaviour
{
    void OnClick()
    {
        CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.BlockControllerUI.on_touch_block(GetComponent<CObjectCustomData>().index);
    }
}
