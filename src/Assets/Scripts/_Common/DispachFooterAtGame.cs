/*
 * On wake, shows the web footer if both stored rates are zero; otherwise shows nend with
 * probability nendRate/10, else imobile.
 */
using UnityEngine;

public class DispachFooterAtGame: MonoBehaviour {

	public GameObject web;
	public GameObject nend;
	public GameObject imobile;
	
	void Awake () {
		if (PlayerPrefs.GetInt("nendRate", 10) == 0 && PlayerPrefs.GetInt("imobileRate", 10) == 0) {
			web.SetActive (true);
		} else {
			if(Random.Range(0, 10) < PlayerPrefs.GetInt("nendRate", 10)){
				nend.SetActive (true);
			} else {
				imobile.SetActive (true);
			}
		}
	}
}
