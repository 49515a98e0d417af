/*
 * Returns one element picked uniformly at random, because Random.Range excludes its int upper
 * bound; an empty array makes the index throw.
 */
using UnityEngine;

public static class ArrayExtention
{
    public static T GetRandom<T>(this T[] array)
    {
        return array[Random.Range(0, array.Length)];
    }
}
