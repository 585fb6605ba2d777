// Stand-in for the Realistic Car Controller asset (RCCCarControllerV2, RCCCarCamera): the fields the
// scripts set, and no driving; the host places the car.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
	public Transform COM, FrontLeftWheelTransform, FrontRightWheelTransform, RearLeftWheelTransform, RearRightWheelTransform;
	public float maxspeed, brake, engineTorque;
}

public class RCCCarCamera : MonoBehaviour {
	public float height;
}
