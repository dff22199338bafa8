/*
 * Adds random helpers to IList. Shuffle uses one shared System.Random, while the other three
 * methods use UnityEngine.Random.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public static class CollectionExtensions
{
	private static readonly System.Random rng = new System.Random();

	public static void Shuffle<T>(this IList<T> list)
	{
		int n = list.Count;
		while (n > 1)
		{
			n--;
			// k runs from 0 to n inclusive, so an element may stay where it is.
			int k = rng.Next(n + 1);
			T value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}

	public static void InsertAtRandom<T>(this IList<T> list, T item)
	{
		// The int overload of Range excludes its maximum, so the item never lands at the end; an
		// empty list gets index 0.
		int index = UnityEngine.Random.Range(0, list.Count);
		list.Insert(index, item);
	}

	public static T RemoveAtRandom<T>(this IList<T> list)
	{
		// Expects a non-empty list: for an empty one, Range returns 0 and list[0] throws.
		int index = UnityEngine.Random.Range(0, list.Count);
		T item = list[index];
		list.RemoveAt(index);
		return item;
	}

	public static T GetAtRandom<T>(this IList<T> list)
	{
		int index = UnityEngine.Random.Range(0, list.Count);
		return list[index];
	}
}
