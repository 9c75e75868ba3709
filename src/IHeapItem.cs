/*
 * Heap items compare to each other and remember their own slot.
 */
using UnityEngine;
using System;

public interface IHeapItem<T> : IComparable<T> 
{
	int HeapIndex
	{
		get;
		set;
	}
}
