/*
 * Moves the minimap over the player car in x and z on each Update, keeping its own height;
 * SetPlayerCar must have run first.
 */
using UnityEngine;

public class MinimapScript : MonoBehaviour
{
	public static MinimapScript Instance;

	private Transform _playerCar;

	private void Awake()
	{
		Instance = this;
	}

	private void Update()
	{
		var position = _playerCar.position;
		transform.position = new Vector3(position.x, transform.position.y, position.z);
	}

	public void SetPlayerCar(Transform playerCar)
	{
		_playerCar = playerCar;
	}
}
