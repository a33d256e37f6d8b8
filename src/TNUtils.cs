using System.Collections.Generic;
using UnityEngine;

public static class TNUtils
{
    /// <summary>
    /// Shuffles by numSwaps swaps of two random entries.
    /// </summary>
    public static void Shuffle<T>(List<T> list, int numSwaps)
    {
        if (list.Count < 2)
        {
            return;
        }
        for (int i = 0; i < numSwaps; i++)
        {
            Swap(list, TNRandom.RandBetweenInt(0, list.Count - 1), TNRandom.RandBetweenInt(0, list.Count - 1));
        }
    }

    /// <summary>
    /// As Shuffle, drawing from randSeed, so the same seed gives the same order.
    /// </summary>
    public static void Shuffle<T>(TNSeededRandom randSeed, List<T> list, int numSwaps)
    {
        if (list.Count < 2)
        {
            return;
        }
        for (int i = 0; i < numSwaps; i++)
        {
            Swap(list, randSeed.RandBetweenInt(0, list.Count - 1), randSeed.RandBetweenInt(0, list.Count - 1));
        }
    }

    private static void Swap<T>(List<T> list, int a, int b)
    {
        T temp = list[a];
        list[a] = list[b];
        list[b] = temp;
    }

    /// <summary>
    /// Maps value from inMin..inMax onto outMin..outMax, without clamping: ScaleTo(0, 10, 0, 1,
    /// 0.5f) is 5. An empty input range gives outMax.
    /// </summary>
    public static float ScaleTo(float outMin, float outMax, float inMin, float inMax, float value)
    {
        if (inMax == inMin)
        {
            return outMax;
        }
        return outMin + (value - inMin) / (inMax - inMin) * (outMax - outMin);
    }

    /// <summary>
    /// The index-th state of an Animation, in the order it lists them; null past the end.
    /// </summary>
    public static AnimationState GetAnimStateByIndex(Animation animation, int index)
    {
        int i = 0;
        foreach (AnimationState state in animation)
        {
            if (i == index)
            {
                return state;
            }
            i++;
        }
        return null;
    }
}
