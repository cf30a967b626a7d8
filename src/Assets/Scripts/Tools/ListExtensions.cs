using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Shared by all callers; System.Random is not thread-safe, so shuffles should stay on one thread.
/// </summary>
public static class ListExtensions
{
    // one generator for every shuffle: generators made together would share a time-based seed
    static readonly System.Random rnd = new System.Random();

    /// <summary>
    /// Fisher-Yates
    /// </summary>
    public static void Shuffle<T>( this List<T> list )
    {
        // i runs from Count down to 1, swapping slot i-1 with a random slot below i; an empty list
        // is left untouched.
        Enumerable.Range(1, list.Count).Reverse().ToList().ForEach( i => list.Swap( rnd.Next(i), i - 1 ));
    }

    public static void Swap<T>( this List<T> list, int index1, int index2 )
    {
        var temp = list[index1];
        list[index1] = list[index2];
        list[index2] = temp;
    }

}
