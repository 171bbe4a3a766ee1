/*
 * Handles scene transitions and the clear sequence for a stage scene, using a full-screen fade
 * sprite tweened with iTween. On entry the fade lifts and dialogue starts when the scene-number
 * tween completes. stageclear plays the clear sound, hides the UI, dims in the background photo,
 * moves the clear popup into view and records the scene name as cleared in PlayerPrefs, which the
 * title screen reads to unlock stages. menuContents then handles the popup buttons, loading the
 * next scene by build index or returning to the title.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class stagemanager : MonoBehaviour {
	public GameObject ad;
	public GameObject selifManager;
	public GameObject uiManager;
	public GameObject fade;
	public tk2dSprite fadeSprite;
	public GameObject sceanNum;
	public tk2dSprite bgPhoto;
//クリアポップ
	public GameObject clearPop;
	Vector3 popPos = new Vector3(320f,480f,0);

	void Start(){
		iTween.ValueTo(gameObject,iTween.Hash("from",0.9f,"to",0f,"time",1.4f,"onupdate","FadeOut","oncomplete","FadeOff"));
		// sceanNumfade does nothing with the value; this tween only times fadeFin to run 1.4
		// seconds after the scene starts.
		iTween.ValueTo(gameObject,iTween.Hash("from",1f,"to",0f,"time",1.4f,"onupdate","sceanNumfade","oncomplete","fadeFin"));
	}

	void StageStart(){
		FadeOn();
		iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",0.9f,"time",1.4f,"onupdate","FadeOut","oncomplete","goSt1"));
	}

	void stageclear(){
		clearPop.GetComponent<AudioSource>().Play();
		uiManager.SetActive(false);
		FadeOn();
		iTween.ValueTo(gameObject,iTween.Hash("from",0.9f,"to",0f,"time",1.4f,"onupdate","FadeOut","oncomplete","FadeOff"));
		iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",0.7f,"time",1.4f,"onupdate","bgFadeIn"));
		Debug.Log("Clear!!");
		string step = SceneManager.GetActiveScene().name;
		// The key is the scene name, so st3 is stored as clear, matching the st1 to st10 keys read
		// by titlemanager.
		PlayerPrefs.SetString(step , "clear");
		// Moves the popup to x 320, y 480 while keeping its own z.
		clearPop.transform.position = new Vector3(popPos.x,popPos.y,clearPop.transform.position.z);
		ad.SendMessage("rectangleShow");
	}

	void menuContents(string contents){
		switch(contents){
			case "next" :
				FadeOn();
				iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",1f,"time",1.4f,"onupdate","FadeOut","oncomplete","nextStage"));
				break;
			case "home" :
				Resources.UnloadUnusedAssets ();
				SceneManager.LoadScene("title");
				break;
			case "select" :
				Resources.UnloadUnusedAssets ();
				// Static flag read by titlemanager.Start after the title scene loads, so the title
				// opens with the stage selection slid out.
				titlemanager.selectOnFlg = true;
				SceneManager.LoadScene ("title");
				break;
			case "hint":
				break;
			case "moreApp" :
				APUnityPluginSetting setting = new APUnityPluginSetting ();
				setting.setParam (APUnityPluginSetting.AndroidAppKey, "YOUR_ANDROID_APP_KEY");
				APUnityPlugin.show (setting);
				break;
			case "tweet" :
				string MSG = "突如現れたあの女の子は一体・・・？脱出ゲーム 3月に咲く彼女ひまわり android-http://game.example/android ios-近日公開";
				Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(MSG + " #Test"));
				break;
		}
	}

	void goSt1(){
		Resources.UnloadUnusedAssets ();
		SceneManager.LoadScene ("st1");
	}

	void nextStage(){
		Resources.UnloadUnusedAssets ();
		// Relies on the build order: the next stage must be the scene right after this one.
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex + 1);
	}


	void FadeIn(float value){
		fadeSprite.color = new Color(fadeSprite.color.r,fadeSprite.color.g,fadeSprite.color.b,value);
	}
	void FadeOut(float value){
		fadeSprite.color = new Color(fadeSprite.color.r,fadeSprite.color.g,fadeSprite.color.b,value);
	}
	void bgFadeIn(float value){
		bgPhoto.color = new Color(bgPhoto.color.r,bgPhoto.color.g,bgPhoto.color.b,value);
	}

	void sceanNumfade(float value){
	}

	void FadeOn(){
		fade.SetActive(true);
	}
	void FadeOff(){
		sceanNum.SetActive(false);
		fade.SetActive(false);
	}

	void fadeFin(){
		// Scene st10 starts without selifStart.
		if(SceneManager.GetActiveScene ().name != "st10") {
			selifManager.SendMessage ("selifStart");
		}
	}
}
