using UnityEngine;

public class bannerPos : MonoBehaviour {
	
	void Start () {
		Vector3 vector3 = new Vector3(0, 0, 0);
		Vector3 worldVector3 = Camera.main.ScreenToWorldPoint(vector3);
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, worldVector3.y, gameObject.transform.position.z);
	}
}
