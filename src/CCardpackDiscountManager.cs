using System.Collections.Generic;
using MarbleGameServer.GameEvent;

// The card-pack discounts running now, from the period event data.
public class CCardpackDiscountManager
{
    List<CCardpackDiscount> discounts = new List<CCardpackDiscount>();

    // pops: byte n, then n x (short card pack (gacha) idx, byte percent off)
    public void pop(CPacketParser parser)
    {
        discounts.Clear();
        byte count = (byte)parser.pop();
        for (byte i = 0; i < count; ++i)
        {
            short cardpack_idx = (short)parser.pop();
            discounts.Add(new CCardpackDiscount(cardpack_idx, (byte)parser.pop()));
        }
    }

    // the biggest discount, or null when none runs
    public CCardpackDiscount find_top_discount_data()
    {
        CCardpackDiscount top = null;
        discounts.ForEach(obj =>
        {
            if (top == null || obj.get_percentage() > top.get_percentage())
            {
                top = obj;
            }
        });
        return top;
    }

    public byte find_discount_percentage(short cardpack_idx)
    {
        CCardpackDiscount found = discounts.Find(obj => obj.cardpack_idx == cardpack_idx);
        return found == null ? (byte)0 : found.get_percentage();
    }
}
