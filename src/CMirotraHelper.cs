/*
 * Small number and text helpers.
 */
using System.Collections.Generic;

public static class CMirotraHelper
{
    public static bool has_dec_point(float value)
    {
        // Compares the value with its whole part, cut toward zero: 2.5 gives 2, so true; 3.0 gives
        // false.
        return value != (float)(int)value;
    }

    // The price after a discount of that many percent.
    public static float calc_discount(float price, float discount_percentage)
    {
        // For example, 1000 at 20 percent gives 1000 * 80 / 100 = 800.
        return price * (100.0f - discount_percentage) / 100.0f;
    }

    // "1~3" -> 1, 3
    public static List<byte> split_bytes(string text, char separator)
    {
        List<byte> values = new List<byte>();
        foreach (string part in text.Split(separator))
        {
            // Each part must parse as a byte (0 to 255), or byte.Parse throws.
            values.Add(byte.Parse(part));
        }
        return values;
    }
}
