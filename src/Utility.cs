/*
 * Shuffles an array in place with a seeded generator, so the same seed always gives the same
 * order; the array returned is the one passed in.
 */
using UnityEngine;


public static class Utility
{
    public static T[] ShuffleArray<T> (T[] array, int seed)
    {
        System.Random prng = new System.Random(seed);

        for (int i = 0;i < array.Length;i ++)
        {
            T tempValue = array[i];
            // Next excludes its upper bound, so each slot swaps with itself or a later slot.
            int randomIndex = prng.Next(i,array.Length);
            array[i] = array[randomIndex];
            array[randomIndex ]= tempValue;
        }

        for (int i =0; i < array.Length-1; i++)
        {
            int randomIndex = prng.Next(i, array.Length);

            T tempValue = array[randomIndex];
            array[randomIndex] = array [i];
            array[i] = tempValue;
        }
        return array;
    }
 
}
