using MarbleGameServer.ReferenceData;

// An item the point market sells for game points.
public class CPointMarketSlotData
{
    public RefItem refitem { get; private set; }

    public CPointMarketSlotData(RefItem refitem)
    {
        this.refitem = refitem;
    }
}
