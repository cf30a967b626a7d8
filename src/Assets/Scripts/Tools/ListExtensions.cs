using System;
using System.Collections.Generic;
using System.Linq;

public static class ListExtensions
{
    /// <summary>
    /// Fisher-Yates
    /// </summary>
    public static void Shuffle<T>( this List<T> list )
    {
        var rnd = new System.Random();
        Enumerable.Range(1, list.Count).Reverse().ToList().ForEach( i => list.Swap( rnd.Next(i), i - 1 ));
    }

    public static void Swap<T>( this List<T> list, int index1, int index2 )
    {
        var temp = list[index1];
        list[index1] = list[index2];
        list[index2] = temp;
    }

}
