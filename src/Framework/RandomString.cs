/*
 * Builds a name from one random entry of each of three arrays; third includes an empty string, so
 * some names have two characters, out of 175 combinations.
 */
using System;

public static class RandomString
{
    private static readonly string[] first = { "小", "大", "老", "阿", "萌" };
    private static readonly string[] second = { "明", "龙", "虎", "星", "月", "风", "云" };
    private static readonly string[] third = { "哥", "姐", "侠", "王", "" };
    private static Random random = new Random();

    public static string GetRandomName()
    {
        return first[random.Next(first.Length)] + second[random.Next(second.Length)] + third[random.Next(third.Length)];
    }
}
