/*
 * A serializable class that wraps a single array of ints.
 */
using System;
using UnityEngine;

[Serializable]
public class ArrayIndexes
{
	public int[] indexes;
}
