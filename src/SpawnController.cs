using UnityEngine;

public static class SpawnController {

	// Fisher-Yates shuffle in place; returns the same array, so its element type is kept.
	public static Object[] ShuffleArrayObject(Object[] array) {
		for (int i = array.Length - 1; i > 0; i--) {
			int j = Random.Range(0, i + 1);
			Object tmp = array[i];
			array[i] = array[j];
			array[j] = tmp;
		}
		return array;
	}

	public static GameObject[] ShuffleArrayGameObject(GameObject[] array) {
		return ShuffleArrayObject(array) as GameObject[];
	}
}
