/*
 * Runs three puzzles whose results fill an hourglass shown on the up screen: swiping the march
 * sprite away, setting three clocks by tapping them, and wiping tears with the handkerchief item.
 * None of them responds until getHourglass has set getHourglassFlg. Each solved puzzle calls
 * finFlg, which marks the leftmost unset entry of clearFlgs and, after a short wait, cross-fades
 * the sand sprites to the new fill level, so the order of solving does not matter. Animations use
 * iTween, whose onupdate and oncomplete callbacks call methods of this object by name.
 */
using UnityEngine;
using System.Collections;

public class stage9 : MonoBehaviour {

	public GameObject stagemanager;
	public GameObject itemmanager;
	public GameObject upscreen;
//鞄
	public GameObject closeBag;
	public GameObject openBag;
//時計の時間合わせ
	public GameObject[] clocks;
	public float[] shortArmPos;
	public GameObject[] shortArms; 
	public GameObject[] longArms;
	private GameObject taegetSArms;
	private GameObject taegetLArms;
	public float[] correctTime;
//行進
	public GameObject march;
	public GameObject marchBoard;
	tk2dSprite marchSprite;
	public bool marchFlg;
	string objectName;
//涙拭きそばかす
	public bool handkerchiefFlg;
	public GameObject tears;
	public GameObject tearsfade;
	tk2dSprite tearsSprite;
	tk2dSprite tearsfadeSprite;
	public GameObject[] sands;
	public GameObject[] sandsBox;
	tk2dSprite currentSandsSprite;
	tk2dSprite nextSandsSprite;
//砂時計クリア
	public bool[] clearFlgs;
	public bool getHourglassFlg;
//Swipe Tap
	private Vector2 startPos;
	private Vector2 endPos;
	/// <summary>
	/// Minimum swipe length in screen pixels; if left at 0 in the inspector, Start replaces it with
	/// 50.
	/// </summary>
	public float minSwipeDistX = 0;
	public float minSwipeDistY = 0;
	private float swipeDistX = 0;
	private float swipeDistY = 0;
	private float SignValueX = 0;
	private float SignValueY = 0;


	void Start () {
		if (minSwipeDistX == 0) {
			minSwipeDistX = 50f;
		}
		if (minSwipeDistY == 0) {
			minSwipeDistY = 50f;
		}
	}

//Swipe処理
	void Update () {
		// Swipes are read only from the first touch, only after the hourglass is obtained and only
		// until the march is gone.
		if (Input.touchCount > 0&&!marchFlg&&getHourglassFlg) {
			Touch leftTouch = Input.touches[0];
			switch (leftTouch.phase) {
				case TouchPhase.Began:
					Ray ray = Camera.main.ScreenPointToRay(leftTouch.position); 
					RaycastHit hit = new RaycastHit();
					// The name of the object under the touch start is kept in objectName; if the
					// ray hits nothing, the name from an earlier touch stays.
					if (Physics.Raycast (ray, out hit)) {
						//タッチした座標
						objectName = hit.collider.gameObject.name;
					}
				startPos = leftTouch.position;
				break;

				case TouchPhase.Ended :
				endPos = new Vector2(leftTouch.position.x,leftTouch.position.y);
				//横
				swipeDistX = (new Vector3(endPos.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
				// A horizontal move longer than minSwipeDistX, in either direction, removes the
				// march if the touch began on it. With the default 50, a start at x 100 ending at
				// x 40 counts, but one ending at x 70 does not.
				if (swipeDistX > minSwipeDistX) {
					SignValueX = Mathf.Sign(endPos.x - startPos.x);//「左右」入力判定
					if (SignValueX > 0) {
						if(objectName=="march"){
							marchOut();
						}		
					} else if (SignValueX < 0) {
						if(objectName=="march"){
							marchOut();
						}		
					}
				}
				//縦
				swipeDistY = (new Vector3(0,endPos.y , 0) - new Vector3(0, startPos.y, 0)).magnitude;
				if (swipeDistY > minSwipeDistY) {
					//上下入力判定
					SignValueY = Mathf.Sign(endPos.y - startPos.y);
				}
				break;
			}
		}
	}
//砂時計
	void getHourglass(){
		getHourglassFlg = true;
	}
//行進処理
	void marchOut(){
		// marchFlg stops Update from reading more swipes. The fade runs from 1 to 0 over 0.8
		// seconds and then calls finFlg(true) to fill the hourglass and close the close-up.
		marchFlg = true;
		march.GetComponent<BoxCollider>().enabled = false;
		marchSprite = march.GetComponent<tk2dSprite>();
		iTween.ValueTo(gameObject,iTween.Hash("from",1f,"to",0f,"time",0.8f,"onupdate","marchSpriteFade","oncomplete","finFlg","oncompletetarget",gameObject,"oncompleteparams",true));
		march.GetComponent<BoxCollider>().enabled = false;
		marchBoard.SetActive(false);
	}
	void marchSpriteFade(float value){
		marchSprite.color = new Color(marchSprite.color.r,marchSprite.color.g,marchSprite.color.b,value);
	}
//鞄
	void bagOpen(){
		closeBag.SetActive(false);
		openBag.SetActive(true);
	}
	void bagPhotoTap(){
		this.upscreen.SendMessage("offScreen" , "bag");
		this.upscreen.SendMessage("onScreen" , "st9photo");
	}
	void baghourglassTap(){
		this.upscreen.SendMessage("offScreen" , "bag");
		this.upscreen.SendMessage("onScreen" , "hourglass");
	}
//時計の時間合わせ
	void tapClock(string clockName){
		// Taps count only after the hourglass is obtained.
		if(getHourglassFlg){
			//どの時計かをを判断
			int i=0;
			switch(clockName){
			case "clock1":
				i=0;
				break;
			case "clock2":
				i=1;
				break;
			case "clock3":
				i=2;
				break;
			}
			//クリックさせない処理
			clocks[i].GetComponent<BoxCollider>().enabled = false;
			//時計の針を取得
			taegetSArms = shortArms[i];
			taegetLArms = longArms[i];
			// The long hand is set to 359 and then turned to -359 in local z, so each tap shows it
			// sweeping once around while the short hand moves one hour.
			taegetLArms.transform.eulerAngles = new Vector3(0f,0f,359f);
			//ポジションの計算
			if(shortArmPos[i]>-360){
				// Each tap moves the short hand 30 degrees, one hour. The value runs -30, -60 and
				// so on to -360, and the tap after -360 restarts it at -30 rather than going
				// lower.
				shortArmPos[i]=shortArmPos[i]-30;
			}else{
				shortArmPos[i]=-30;
			}
			iTween.RotateTo(taegetSArms,iTween.Hash("z",shortArmPos[i],"time",0.6f,"islocal",true));
			// oncompleteparams passes the clock index to armStop, which re-enables the collider
			// turned off above and then checks the times.
			iTween.RotateTo(taegetLArms,iTween.Hash("z",-359f,"time",0.6f,"islocal",true,"oncomplete","armStop","oncompletetarget",gameObject,"oncompleteparams",i));
		}
	}


	void armStop(int i){
		clocks[i].GetComponent<BoxCollider>().enabled = true;
		timeCheck();
	}
	void timeCheck(){
		int clearTime = 0;
		for(int i=0; i<clearFlgs.Length; i++){
			// This is an exact float comparison, so correctTime entries must be the same multiples
			// of 30 that the taps produce, for example -90 after three taps from 0.
			if(correctTime[i]==shortArmPos[i]){
				clearTime++;
			}
		}
		if(clearTime == 3){
			for(int i=0; i<clocks.Length; i++){
				clocks[i].GetComponent<BoxCollider>().enabled = false;
			}
			// All clocks are locked once solved; false is passed because no close-up screen needs
			// closing.
			finFlg(false);
		}	
	}
//涙拭きそばかす
	void wipeTears(){
		// Needs both the handkerchief selected and the hourglass obtained.
		if(handkerchiefFlg&&getHourglassFlg){
			tears.GetComponent<BoxCollider>().enabled =false;
			TearsFade();
		}
	}
	void TearsFade(){
		tearsfade.GetComponent<Renderer>().enabled = true;
		tearsSprite = tears.GetComponent<tk2dSprite>();
		tearsfadeSprite = tearsfade.GetComponent<tk2dSprite>();
		iTween.ValueTo(gameObject,iTween.Hash("from",0.7f,"to",0f,"time",0.6f,"onupdate","tearsfadeSpriteFade"));
		// The overlay fades from 0.7 and the tears from 1 over the same 0.6 seconds; only the
		// tears tween has oncomplete, so tearsOff runs once.
		iTween.ValueTo(gameObject,iTween.Hash("from",1f,"to",0f,"time",0.6f,"onupdate","tearsSpriteFade","oncomplete","tearsOff"));
	}
	void tearsfadeSpriteFade(float value){
		tearsfadeSprite.color = new Color(tearsfadeSprite.color.r,tearsfadeSprite.color.g,tearsfadeSprite.color.b,value);
	}
	void tearsSpriteFade(float value){
		tearsSprite.color = new Color(tearsSprite.color.r,tearsSprite.color.g,tearsSprite.color.b,value);
	}
	void tearsOff(){
		tears.SetActive(false);
		finFlg(true);
	}
//砂時計
	//クリア処理
	void finFlg(bool closeUp){
		// Fills slots left to right: the first false entry becomes true, so with true,false,false
		// the middle one is set. If all are already true, nothing changes but the sand animation
		// still runs.
		for(int i=0; i<clearFlgs.Length; i++){
			if(clearFlgs[i]==false){
				clearFlgs[i]=true;
				break;
			}
		}
		// The string form of StartCoroutine is used, which passes closeUp as the single argument.
		StartCoroutine("sandDrop",closeUp);
	}
	IEnumerator sandDrop(bool closeUp){
		yield return new WaitForSeconds (0.6f);
		if(closeUp){
			this.upscreen.SendMessage("offScreen" , "close");
		}
		//左から右へ判定
		int lastClear = 0;
		// lastClear counts the set flags seen so far. Each count from 1 to 3 hides box count-1,
		// shows box count and picks sands count-1 and count as the fade pair. With flags
		// true,true,false the counts are 1,2,2, ending with box 2 shown and sands 1 fading into
		// sands 2. A count of 3 reads index 3, so sands and sandsBox need at least four entries.
		for(int i=0;i<clearFlgs.Length;i++){
			if(clearFlgs[i]){
				lastClear++;
			}
			this.upscreen.SendMessage("onScreen" , "hourglass");
			switch(lastClear){
			case 1:
				currentSandsSprite = sands[0].GetComponent<tk2dSprite>();
				nextSandsSprite = sands[1].GetComponent<tk2dSprite>();
				sandsBox[0].SetActive(false);
				sandsBox[lastClear].SetActive(true);
				break;
			case 2:
				currentSandsSprite = sands[lastClear-1].GetComponent<tk2dSprite>();
				nextSandsSprite = sands[lastClear].GetComponent<tk2dSprite>();
				sandsBox[lastClear-1].SetActive(false);
				sandsBox[lastClear].SetActive(true);
				break;
			case 3:
				currentSandsSprite = sands[lastClear-1].GetComponent<tk2dSprite>();
				nextSandsSprite = sands[lastClear].GetComponent<tk2dSprite>();
				sandsBox[lastClear-1].SetActive(false);
				sandsBox[lastClear].SetActive(true);
				break;
			}
		}
		// Both fades run together over 0.8 seconds, the old fill going out as the new one comes
		// in.
		iTween.ValueTo(gameObject,iTween.Hash("from",1f,"to",0f,"time",0.8f,"onupdate","sandFadeOut"));
		iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",1f,"time",0.8f,"onupdate","sandFadeIn"));

	}
	void sandFadeOut(float value){
		currentSandsSprite.color= new Color(currentSandsSprite.color.r,currentSandsSprite.color.g,currentSandsSprite.color.b,value);
	}
	void sandFadeIn(float value){
		nextSandsSprite.color= new Color(nextSandsSprite.color.r,nextSandsSprite.color.g,nextSandsSprite.color.b,value);
	}
	void clearCheak(){
		int clearCheckFixed = 0;
		for(int i=0;i<clearFlgs.Length;i++){
			if(clearFlgs[i]){
				clearCheckFixed++;
			}
		}
		// Stage clear requires exactly three set flags.
		if(clearCheckFixed==3){
			this.stagemanager.SendMessage("stageclear");
		}
	}

	void useItemName(string itemName){
		Debug.Log("receiveItem-----" + itemName );
		switch(itemName){
		case "photo":
			break;
		case "hourglass":
			break;
		case "handkerchief":
			// Selecting the handkerchief again clears the flag; photo and hourglass selections
			// change nothing here.
			if(!handkerchiefFlg){
				handkerchiefFlg = true;
			}else{
				handkerchiefFlg = false;
			}
			break;
		}
	}

	void selifOff(string type){
		switch(type){
			case "talk":
				break;
			case "common":
				break;
			}
	}

}
