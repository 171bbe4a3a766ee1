using UnityEngine;

public class OrbitalRotation : MonoBehaviour {
	public float angularVelocity = 45.0f;
	
	// Update is called once per frame
	void Update () {
		transform.RotateAround (transform.up, 0.017453292f * angularVelocity * Time.deltaTime);
	}
}
