using UnityEngine;

public class fade : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
}
