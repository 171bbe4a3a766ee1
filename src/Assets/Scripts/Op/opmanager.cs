/*
 * Drives the opening scene: it fades in from the overlay, brings a character in when sisterIn is
 * called, runs the dialogue, then fades out and loads stage "st1". The steps are chained through
 * iTween oncomplete callbacks. The exit starts when the end of the "talk" dialogue is reported
 * back through selifOff.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class opmanager : MonoBehaviour {
	
	public GameObject selifmanager;
	public GameObject fade;
	public tk2dSprite fadeSprite;
	public GameObject opSister;
	public tk2dSprite sisterSprite;
	public GameObject opDoor;
	public tk2dSprite chara1;

	// Use this for initialization
	void Start () {
		iTween.ValueTo (gameObject,iTween.Hash("from",0.9f,"to",0.0f,"time",1.2f,"onupdate","FadeOut","oncomplete","FadeOff"));
	}

	void talkStart() {
		selifmanager.SendMessage("selifStart");
	}

	public void sisterIn() {
		opDoor.GetComponent<MeshRenderer>().enabled = true;
		opDoor.GetComponent<BoxCollider>().enabled = false;
		// The move takes 1.6 s. The alpha rises to 0.8 over 1 s and falls back over another 1 s,
		// so talkStart runs about 2 s after sisterIn, once the character has faded out again.
		iTween.MoveTo (opSister,iTween.Hash("x",-100.0f,"y",-30.0f,"time",1.6f,"isLocal",true, "oncompletetarget", gameObject, "easetype", "linear"));
		iTween.ValueTo (gameObject,iTween.Hash("from",0.0f,"to",0.8f,"time",1.0f,"onupdate","sisterFade","oncomplete","sisterFin"));
	}

	void sisterFin () {
		iTween.ValueTo (gameObject,iTween.Hash("from",0.8f,"to",0.0f,"time",1.0f,"onupdate","sisterFade","oncomplete","talkStart"));
	}

	void sisterFade(float value){
		sisterSprite.color = new Color(sisterSprite.color.r, sisterSprite.color.g, sisterSprite.color.b, value);
	}

	void StageStart () {
		FadeOn ();
		iTween.ValueTo (gameObject,iTween.Hash("from",0.0f,"to",1.0f,"time",1.2f,"onupdate","FadeOut","oncomplete","goSt1"));
	}

	void goSt1 () {
		Resources.UnloadUnusedAssets();
		SceneManager.LoadScene ("st1");
	}

	void FadeOut(float value){
		fadeSprite.color = new Color(fadeSprite.color.r, fadeSprite.color.g, fadeSprite.color.b, value);
	}

	void FadeOn () {
		fade.SetActive (true);
	}

	void FadeOff () {
		fade.SetActive (false);
	}

	//通常ゲーム
	void selifOff(string type) {
		switch (type) {
			case "talk":
				StageStart();
				break;
			case "common":
				break;
			default :
				break;
		}
	}
}
