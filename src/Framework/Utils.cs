/*
 * Random and time helpers sharing one System.Random; the weighted pick reads IWeight.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IWeight
{
    int Weight { get; }
}

public static class Utils
{
    private static System.Random random = new System.Random();

    public static bool SameDay(DateTime a, DateTime b)
    {
        // Compares calendar dates only, ignoring the time of day.
        return a.Date == b.Date;
    }

    public static string clockFormat(int seconds, bool showHour)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        int h = seconds / 3600;
        int m = seconds % 3600 / 60;
        int s = seconds % 60;
        // Negative input clamps to 0, and hours keep counting past 24: 3725 gives "01:02:05", and
        // 90000 gives "25:00:00".
        return string.Format("{0:D2}:{1:D2}:{2:D2}", h, m, s);
    }

    public static T GetRandomInList<T>(List<T> list)
    {
        return list[random.Next(list.Count)];
    }

    public static T GetItemByWeight<T>(List<T> list) where T : class, IWeight
    {
        int total = 0;
        foreach (var item in list)
        {
            total += item.Weight;
        }
        // With all weights zero, it falls back to a uniform pick.
        if (total == 0)
        {
            return GetRandomInList(list);
        }
        int pick = random.Next(total);
        foreach (var item in list)
        {
            // Weights 2, 3 and 5 give a total of 10; a pick of 4 drops to 2, then to -1, which
            // returns the second item.
            pick -= item.Weight;
            if (pick < 0)
            {
                return item;
            }
        }
        return list[list.Count - 1];
    }

    public static List<T> GetRandomItemInList<T>(List<T> src, int count)
    {
        var pool = new List<T>(src);
        var result = new List<T>();
        // Draws without repeats by removing each pick from a copy, so count must not exceed
        // src.Count.
        while (result.Count < count)
        {
            int i = random.Next(pool.Count);
            result.Add(pool[i]);
            pool.RemoveAt(i);
        }
        return result;
    }

    public static Vector3 GetRandomPointInRange(Vector3 center, float min, float max)
    {
        float angle = CountRoundRandom(0, 2 * (float)Math.PI);
        float distance = CountRoundRandom(min, max);
        // Picks a random angle and a distance in [min, max) on the XZ plane, keeping center.y.
        return new Vector3(center.x + (float)Math.Cos(angle) * distance, center.y, center.z + (float)Math.Sin(angle) * distance);
    }

    public static float CountRoundRandom(float min, float max)
    {
        return min + (max - min) * (float)random.NextDouble();
    }
}
