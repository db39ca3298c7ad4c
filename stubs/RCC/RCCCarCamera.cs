// Stand-in for the car controller package's chase camera: not the real package.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
}
