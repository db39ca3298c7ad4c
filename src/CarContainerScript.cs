/*
 * SetCar shows only the car at index and returns it; for an index out of range, every car is
 * hidden and null is returned.
 */
using UnityEngine;

public class CarContainerScript : MonoBehaviour
{
	[SerializeField] private GameObject[] _cars;

	public GameObject SetCar(int index)
	{
		for (var i = 0; i < _cars.Length; i++)
		{
			_cars[i].SetActive(i == index);
		}

		return index >= 0 && index < _cars.Length ? _cars[index] : null;
	}
}
