using UnityEngine;

// A price board over a block that the block controller can select.
public interface IPriceBoardSlot
{
    GameObject get_gameobject();
    bool is_selected();
    /// <summary>
    /// Binds this slot to a block by its number.
    /// </summary>
    void set_blocknumber(short block_number);
}
