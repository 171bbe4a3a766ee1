/*
 * Runs the ending scene: a fade-in leads into a dialogue, and when that dialogue closes a two-page
 * end roll plays, after which the share, review and home buttons appear. Each step is chained
 * through iTween value tweens. Their onupdate callback sets an alpha and their oncomplete names
 * the next method, so the order is Start, FadeOff, talk, selifOff, endrollOn, endroll and
 * rayCastOn, then nextroll, chsangeText and endBtnOn.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class edmanager : MonoBehaviour {
	public Dictionary<string, List<string>> endlist = new Dictionary<string, List<string>>();

	public GameObject selifmanager;
	public GameObject fade;
	public tk2dSprite fadeSprite;
	public GameObject tweetBtn;
	public GameObject reviewBtn;
	public GameObject homeBtn;
	
	private string firstTxt;
	private string secondTxt;
	public UnityEngine.UI.Text selif;
	
	/// <summary>
	/// Both end-roll pages are loaded here and the first is assigned at once, so endroll only has
	/// to fade its alpha in.
	/// </summary>
	void Awake () {
		firstTxt = Resources.Load("himawari/common/endrollf").ToString();
		secondTxt = Resources.Load("himawari/common/endrolls").ToString();
		selif.text = firstTxt;
	}

	// Use this for initialization
	void Start () {
		iTween.ValueTo (gameObject,iTween.Hash("from",0.9f,"to",0.0f,"time",1.2f,"onupdate","FadeOut","oncomplete","FadeOff"));
	}

	void talkStart() {
		selifmanager.SendMessage("selifStart");
	}
	
	void endrollOn () {
		FadeOn ();
		iTween.ValueTo (gameObject,iTween.Hash("from",0.0f,"to",1.0f,"time",1.2f,"onupdate","FadeOut","oncomplete","endroll"));
	}
	
	void endroll () {
		iTween.ValueTo (gameObject,iTween.Hash("from",0.0f,"to",1.0f,"time",1.4f,"onupdate","selifColorfade","oncomplete","rayCastOn"));
	}

	void rayCastOn () {
		selif.raycastTarget = true;
	}

	/// <summary>
	/// Raycasts and the button are turned off before the fade so another tap cannot start a second
	/// tween chain while the page changes.
	/// </summary>
	public void nextroll () {
		selif.raycastTarget = false;
		selif.GetComponent<UnityEngine.UI.Button> ().interactable = false;
		iTween.ValueTo (gameObject,iTween.Hash("from",1.0f,"to",0.0f,"time",1.2f,"onupdate","selifColorfade","oncomplete","chsangeText"));
	}

	void chsangeText () {
		selif.text = secondTxt;
		iTween.ValueTo (gameObject,iTween.Hash("from",0.0f,"to",1.0f,"time",1.4f,"onupdate","selifColorfade","oncomplete","endBtnOn"));
	}
	
	void selifColorfade (float value) {
		selif.color = new Color(selif.color.r, selif.color.g, selif.color.b, value);
	}
	
	void endBtnOn () {
		selif.raycastTarget = true;
		tweetBtn.SetActive (true);
		reviewBtn.SetActive (true);
		homeBtn.SetActive (true);
	}
	
	void FadeOut(float value){
		fadeSprite.color = new Color(fadeSprite.color.r, fadeSprite.color.g, fadeSprite.color.b, value);
	}
	
	void FadeOn () {
		fade.SetActive (true);
	}
	
	void FadeOff () {
		fade.SetActive (false);
		talkStart();
	}

	//通常ゲーム
	void selifOff(string type) {
		// Only the end of the "talk" dialogue starts the end roll; common lines close without any
		// effect here.
		switch (type) {
			case "talk":
				endrollOn ();
				break;
			case "common":
				break;
			default :
				break;
		}
	}
	void reviewOn () {
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.sunflower");
	}
	void goHome() {
		Resources.UnloadUnusedAssets();
		SceneManager.LoadScene("title");
	}

	void tweetOn() {
		string text = "突如現れたあの女の子は一体・・・？脱出ゲーム 3月に咲く彼女ひまわり android-http://sunflower.example/android ios-近日公開";
		// The text plus a hashtag is URL-escaped and passed as the text parameter of a tweet
		// intent, which is opened through Application.OpenURL.
		Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(text + " #Test"));
	}
}
