/*
 * Formats big integers with K, M, B or T suffixes and a fixed number of decimals, truncating
 * instead of rounding.
 */
using System.Numerics;

public static class BigNumUtils
{
    private static readonly string[] units = { "K", "M", "B", "T" };

    public static string ToString(BigInteger num, int decimals)
    {
        if (BigInteger.Abs(num) < 1000)
        {
            return num.ToString();
        }
        int unit = 0;
        BigInteger divisor = 1000;
        while (unit < units.Length - 1 && BigInteger.Abs(num) >= divisor * 1000)
        {
            divisor *= 1000;
            unit++;
        }
        BigInteger scale = BigInteger.Pow(10, decimals);
        // For example, 1234567 with 2 decimals reaches a divisor of 1000000, so scaled is 123,
        // giving "1.23M"; values past T stay in T, so 5e15 gives "5000.00T".
        BigInteger scaled = num * scale / divisor;
        string text = BigInteger.Divide(scaled, scale).ToString();
        text += "." + BigInteger.Abs(BigInteger.Remainder(scaled, scale)).ToString().PadLeft(decimals, '0');
        return text + units[unit];
    }
}
