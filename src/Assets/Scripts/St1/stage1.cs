/*
 * Handles the flower pickup in the first stage: both flower objects are hidden, then upscreen is
 * told to set its clear flag and to close the screen named by objName. Dialogue endings need no
 * action here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class stage1 : MonoBehaviour {
	public GameObject stagemanager;
	public GameObject upscreen;
	public GameObject flower_up;
	public GameObject flower;

	// Use this for initialization
	void Start () {
	}

	void flowerget(string objName) {
		flower_up.SetActive (false);
		flower.SetActive (false);
		upscreen.SendMessage("onClearFlg");
		upscreen.SendMessage("offScreen",objName);
	}

	void selifOff(string type) {
		switch (type) {
			case "talk":
				break;
			case "common":
				break;
			default :
				break;
		}
	}
}
