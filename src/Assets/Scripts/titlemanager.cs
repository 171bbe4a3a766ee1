/*
 * Sets up the title screen from saved progress and sends the player into a stage. Awake unlocks
 * the selection circle and stage buttons and shows clear marks from the st1 to st10 PlayerPrefs
 * entries written by stagemanager. Start either opens the selection slide at once, when a stage
 * requested it through selectOnFlg, or pans the camera down. gamestart loads stage N as the scene
 * N places after the title in the build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class titlemanager : MonoBehaviour {

	public GameObject mainCamera;
	public static bool selectOnFlg;

	public GameObject selectSlide;
	 public bool slideState;
	private Vector3 nPos;

	public MeshRenderer[] clear;
	public BoxCollider[] flowerCollider;
	public tk2dSprite[] flowerSprite;
//selectCircle
	public BoxCollider seleceCollider;
	public tk2dSprite seleceSprite;

	int stNum;

	void Awake(){
		if(PlayerPrefs.GetString("st1")=="clear"){
			seleceSprite.color = Color.white;
			seleceCollider.enabled = true;
		}
		// Clearing stage i unlocks button i and marks clear[i-1]. Button 0 is not touched here,
		// and flowerSprite, flowerCollider and clear need at least ten entries.
		for(int i=1; i<10; i++){
			string step = "st"+i.ToString();
			if(PlayerPrefs.GetString(step)=="clear"){
				flowerSprite[i].color = Color.white;
				flowerCollider[i].enabled = true;
				clear[i-1].enabled = true;
			}
		}
		if(PlayerPrefs.GetString("st10")=="clear"){
			clear[9].enabled = true;
		}
	}


	void Start () {
		// The slide's starting local position is its closed place, used when stageselect closes it
		// again.
		nPos = selectSlide.transform.localPosition;
		if(selectOnFlg){
			mainCamera.transform.position = new Vector3(mainCamera.transform.position.x,0,mainCamera.transform.position.z);
			stageselect();
			// Cleared so that a later title load without the request pans the camera again.
			selectOnFlg=false;
		}else{
			iTween.MoveTo (mainCamera,iTween.Hash("y",0,"time",2f,"delay",0f,"easeType",iTween.EaseType.linear));
		}
	}


	void gamestart(string num){
		switch(num){
			case "st1":
				stNum = 1;
				break;
			case "st2":
				stNum = 2;
				break;
			case "st3":
				stNum = 3;
				break;
			case "st4":
				stNum = 4;
				break;
			case "st5":
				stNum = 5;
				break;
			case "st6":
				stNum = 6;
				break;
			case "st7":
				stNum = 7;
				break;
			case "st8":
				stNum = 8;
				break;
			case "st9":
				stNum = 9;
				break;
			case "st10":
				stNum = 10;
				break;
			// Any name other than st1 to st10 loads the op scene instead.
			default :
				SceneManager.LoadScene ("op");
				return;
		}
		// Stage scenes must follow the title in build order; st3 loads the scene three indices
		// after it.
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex + stNum);
	}
	void stageselect(){
		// Toggles the slide between x 250 and its stored place over one second.
		if(slideState){
			iTween.MoveTo (selectSlide,iTween.Hash ("x",nPos.x,"y",nPos.y,"z",nPos.z,"time",1f,"islocal",true));
			slideState=false;
		}else{
			iTween.MoveTo (selectSlide,iTween.Hash ("x",250f,"y",nPos.y,"z",nPos.z,"time",1f,"islocal",true));
			slideState=true;
		}
	}
	void menuContents(string contents){
			switch(contents){
				case "moreApp" :
					APUnityPluginSetting setting = new APUnityPluginSetting ();
					setting.setParam (APUnityPluginSetting.AndroidAppKey, "YOUR_ANDROID_APP_KEY");
					APUnityPlugin.show (setting);
					break;
				case "tweet" :
					string MSG = "突如現れたあの女の子は一体・・・？脱出ゲーム 3月に咲く彼女ひまわり android-http://game.example/android ios-近日公開";
					Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(MSG + " #脱出ゲーム"));
					break;
			}
	}
}
