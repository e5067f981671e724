using System.Collections.Generic;

// One jewel slot of a dice: the jewel in it (0: empty) and whether that content is already saved.
public class CJewelSlot
{
    public enum JEWEL_SLOT_STATE : byte
    {
        EMPTY = 0,
        JEWEL_IS_IN = 1,
        LOCKED = 2,
    }

    public byte slot_number { get; private set; }
    public long jewel_idx { get; private set; }
    public CDiceJewelSlotUI.SLOT_MODIFY_STATE modify_state { get; private set; }

    public CJewelSlot(byte slot_number, long jewel_idx)
    {
        this.slot_number = slot_number;
        this.jewel_idx = jewel_idx;
        this.modify_state = CDiceJewelSlotUI.SLOT_MODIFY_STATE.DB_SLOT;
    }

    public JEWEL_SLOT_STATE get_state()
    {
        return jewel_idx == 0 ? JEWEL_SLOT_STATE.EMPTY : JEWEL_SLOT_STATE.JEWEL_IS_IN;
    }

    public void equip(long jewel_idx)
    {
        this.jewel_idx = jewel_idx;
        this.modify_state = CDiceJewelSlotUI.SLOT_MODIFY_STATE.CLIENT_SLOT_BEFORE_SAVE;
    }

    public void takeoff()
    {
        this.jewel_idx = 0;
        this.modify_state = CDiceJewelSlotUI.SLOT_MODIFY_STATE.CLIENT_SLOT_BEFORE_SAVE;
    }

    public void save()
    {
        this.modify_state = CDiceJewelSlotUI.SLOT_MODIFY_STATE.DB_SLOT;
    }

    // Copies src into target slot by slot; false when the slot counts differ. A slot whose jewel stays keeps
    // its state: the client slots are saved once copied to the dice, whose slots stay unsaved until the server has them.
    public static bool overwrite_all(List<CJewelSlot> src, List<CJewelSlot> target)
    {
        if (src.Count != target.Count)
        {
            return false;
        }
        for (int i = 0; i < src.Count; ++i)
        {
            if (target[i].jewel_idx != src[i].jewel_idx)
            {
                target[i].modify_state = src[i].modify_state;
            }
            target[i].slot_number = src[i].slot_number;
            target[i].jewel_idx = src[i].jewel_idx;
        }
        return true;
    }
}
