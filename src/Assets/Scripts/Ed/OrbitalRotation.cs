using UnityEngine;

public class OrbitalRotation : MonoBehaviour {
	public float angularVelocity = 45.0f;
	
	// Update is called once per frame
	void Update () {
		// This overload of RotateAround takes radians, so convert degrees per second to a
		// per-frame angle. At 45 and 60 fps that is 0.75° a frame.
		transform.RotateAround (transform.up, Mathf.Deg2Rad * angularVelocity * Time.deltaTime);
	}
}
