using UnityEngine;

/// <summary>
/// Array helpers for inspector arrays that grow and shrink at runtime; each returns a new array.
/// </summary>
public static class DynamicArray {

	public static T[] AddItemToArray<T>(T[] array, T item) {
		T[] newArray = new T[array.Length + 1];
		for(int i = 0; i < array.Length; i++)
			newArray[i] = array[i];
		newArray[array.Length] = item;
		return newArray;
	}

	public static T[] AddArrayToArray<T>(T[] array, T[] items) {
		T[] newArray = new T[array.Length + items.Length];
		for(int i = 0; i < array.Length; i++)
			newArray[i] = array[i];
		for(int i = 0; i < items.Length; i++)
			newArray[array.Length + i] = items[i];
		return newArray;
	}

	// removes the item at index, the later items move down by one
	public static T[] RemoveItemInArray<T>(T[] array, int index) {
		T[] newArray = new T[array.Length - 1];
		for(int i = 0, n = 0; i < array.Length; i++) {
			if(i == index)
				continue;
			newArray[n] = array[i];
			n++;
		}
		return newArray;
	}
}
