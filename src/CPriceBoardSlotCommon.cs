/*
 * Base class for price-board slots. It holds the selection state, the city-change step recorded on
 * selection and a block number. IPriceBoardSlot callers reach these through explicit interface
 * methods.
 */
using UnityEngine;

abstract public class CPriceBoardSlotCommon : MonoBehaviour, IPriceBoardSlot
{
    public enum SELECTED_STATE
    {
        NOT_SELECTED,
        SELECTED,
    }
   
    protected CPriceBoardSlotCommon() { }
    
    /// <summary>
    /// Subclasses that override this should call the base, or state and step stay unset.
    /// </summary>
    virtual public void selected(CITY_CHANGE_STEP step)
    {
        state = SELECTED_STATE.SELECTED;
        this.step = step;
    }

    virtual public void not_selected()
    {
        state = SELECTED_STATE.NOT_SELECTED;
    }

    UnityEngine.GameObject IPriceBoardSlot.get_gameobject()
    {
        return gameObject;
    }

    bool IPriceBoardSlot.is_selected()
    {
        return state == SELECTED_STATE.SELECTED;
    }

    void IPriceBoardSlot.set_blocknumber(short block_number)
    {
        this.block_number = block_number;
    }
        
    public short block_number { get; private set; }
    public SELECTED_STATE state { get; private set; }
    public CITY_CHANGE_STEP step { get; private set; }
}
