/*
 * Adds an in-place Fisher–Yates Shuffle to any IList, swapping each slot from the end down with a
 * random slot at or before it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

// Extension methods for IList
static class ExtensionList
{
	public static void Shuffle<T>(this IList<T> list)
	{
		Random rng = new Random();
		int n = list.Count;
		while (n > 1)
		{
			n--;
			int k = rng.Next(n + 1);
			T value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}
}
