/*
 * Moves this object's y to the bottom edge of the screen in world space and keeps its x and z.
 */
using UnityEngine;

public class bannerPos : MonoBehaviour {
	
	void Start () {
		Vector3 worldVector3 = Camera.main.ScreenToWorldPoint(Vector3.zero);
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, worldVector3.y, gameObject.transform.position.z);
	}
}
