// Stand-in for the car controller package, written from PlayerCar's calls: not the real package. The example drives the car.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public float maxspeed = 200f;
	public bool canControl = true;
	public bool useAccelerometerForSteer;
	public bool mobileController = true;

	public float speed => GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
}

public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
}
