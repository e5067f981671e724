using UnityEngine;

// A pooled price board (POPUP_INGAME_CITY_PRICE_BOARD) over one block; a tap chooses that block.
public class CCityPriceboard : MonoBehaviour, IPriceBoardSlot
{
    UILabel price_ui;
    bool selected;
    /// <summary>
    /// Must be set each time the pool places the board, since a reused board keeps its last block.
    /// </summary>
    short block_number;

    void Awake()
    {
        price_ui = CGameUtility.find_in(gameObject, "Label").GetComponent<UILabel>();
    }

    public void refresh(long price)
    {
        price_ui.text = CGameUtility.convert_to_comma(price);
    }

    public void not_selected()
    {
        selected = false;
    }

    public void set_blocknumber(short block_number)
    {
        this.block_number = block_number;
    }

    public GameObject get_gameobject()
    {
        return gameObject;
    }

    public bool is_selected()
    {
        return selected;
    }

    // NGUI's click on the board itself: the pool's copies of the board would double a button message added in Awake
    void OnClick()
    {
        // A tap on the board acts as a touch on the block it stands over.
        CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.BlockControllerUI.on_touch_block(block_number);
    }
}
