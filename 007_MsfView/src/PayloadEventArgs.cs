/*
 * Growable int list that starts with capacity 16 and doubles whenever full.
 */
using System;
internal class PayloadEventArgs
{
	private int[] items;
	private int size;
	public int Count
	{
		get
		{
			return size;
		}
	}
	public int this[int index]
	{
		get
		{
			return items[index];
		}
	}
	public PayloadEventArgs()
	{
		items = new int[16];
	}
	/// <summary>
	/// Returns the index given to the value, 0 for the first.
	/// </summary>
	public int Add(int value)
	{
		if (size == items.Length)
		{
			int[] array = new int[size * 2];
			Array.Copy(items, 0, array, 0, size);
			items = array;
		}
		items[size] = value;
		return size++;
	}
	public int[] ToArray()
	{
		int[] array = new int[size];
		Array.Copy(items, 0, array, 0, size);
		return array;
	}
}
