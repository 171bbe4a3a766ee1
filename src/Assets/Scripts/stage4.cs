/*
 * Runs a puzzle stage with two number panels filled from the touch keyboard, a screen toggled by
 * an item, a diary reveal and a sister animation. onKeyborad opens a number pad for one panel, and
 * Update polls it. Valid text is stored in inputtedNum and drawn as digit sprites; invalid text
 * resets that panel. answerCheck marks each panel solved, and when both are solved appearDiary can
 * fade the diary in. A "talk" selifOff starts sisterMove once, and its iTween callbacks fade,
 * scale and finally hide the sister.
 */
using UnityEngine;
using System.Collections;

public class stage4 : MonoBehaviour {

	public GameObject stagemanager;
	public GameObject itemmanager;
	public GameObject upscreen;
	public GameObject uimanager;
	public GameObject selifmanager;
	
	public GameObject screen;
	public GameObject screen_fomula;
	public bool screenPullCheck;
	public bool useHookingCheck;
	
	/// <summary>
	/// Set by onKeyborad and polled each frame by Update while onKeybordFlg is true;
	/// selectKeybordUp records which panel the result belongs to.
	/// </summary>
	TouchScreenKeyboard keyboard;
	public string inputStr;  
	
    /// <summary>
    /// Index 0 holds the upper panel's text and index 1 the lower; each also seeds the keyboard
    /// when it opens again for that panel.
    /// </summary>
    public string[] inputtedNum;
	public string[] answer;
	public bool[] answerFlg;
	
	public GameObject[] num_up;
    public GameObject[] num_down;
	
	bool onKeybordFlg;
	bool selectKeybordUp;
	public string[] checkStrings;
	
	bool appearDiaryFlg;
	public GameObject diary;
	tk2dSprite diarySprite;
	public tk2dSprite diaryFadeSprite;
	public GameObject diaryUp;
	
	public GameObject sister;
	public tk2dSprite sisterSprite;
	bool sisterAppearFlg;
	public float sisterStartValue;
	public float sisterMoveSpeed;
	public float sisterMovePosX;
	public float sisterMovePosY;
	public float sisterFadeSpeed;
	public float sisterScaleSpeed;
	public float sisterScaleValue;
	
	void Start () {
		
	}
	
	/// <summary>
	/// Sends arrowEnable and waits sisterStartValue seconds, then shows and animates the sister.
	/// Three tweens run together: a linear move to the local target, an alpha fade from 1 to 0, and
	/// a scale from the current x scale to sisterScaleValue. Only the move's completion calls
	/// sisterFin.
	/// </summary>
	IEnumerator sisterMove(){
		uimanager.SendMessage("arrowEnable");
		yield return new WaitForSeconds(sisterStartValue);
		sister.GetComponent<MeshRenderer>().enabled = true;
		sister.GetComponent<tk2dSpriteAnimator>().Play();
		iTween.MoveTo(sister, iTween.Hash("x", sisterMovePosX, "y", sisterMovePosY, "time", sisterMoveSpeed, "isLocal", true, "oncomplete", "sisterFin", "oncompletetarget",gameObject, "easetype", "linear"));

		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", sisterFadeSpeed, 
											   "onupdate", "sisterFade"));
		iTween.ValueTo(gameObject, iTween.Hash("from", sisterSprite.scale.x, "to", sisterScaleValue, "time", sisterScaleSpeed, 
											   "onupdate", "sisterScale"));
	}
	
	void sisterFade(float value) {
		sisterSprite.color = new Color(sisterSprite.color.r, sisterSprite.color.g, sisterSprite.color.b, value);
	}
	
	void sisterScale(float value) {
		sisterSprite.scale = new Vector3(value, value, sisterSprite.scale.z);
	}

	/// <summary>
	/// Runs when the move tween ends: hides the sister, sends arrowEnable again and sends
	/// selifStart to selifmanager.
	/// </summary>
	void sisterFin(){
		sister.SetActive(false);
		uimanager.SendMessage("arrowEnable");
		selifmanager.SendMessage("selifStart");
	}
	
	void Update () {
	    if(onKeybordFlg == true){
            // Input is applied only once the keyboard reports done; invalid text resets the chosen
            // panel to zeros and leaves inputtedNum unchanged.
            if(keyboard.done == true){
				inputStr = keyboard.text;
				
				if(numCheck()){
					if(selectKeybordUp){
						inputtedNum[0] = inputStr;
					}else{
						inputtedNum[1] = inputStr;
					}
					viewNum(selectKeybordUp);
				}else{
					initPanel(selectKeybordUp);
				}
			   
			   onKeybordFlg = false;
			}
		}
	}
	
	void onKeyborad(string select){
		onKeybordFlg = true;
		
		switch(select){
			case "inputbox_up" :
				selectKeybordUp = true;
				keyboard = TouchScreenKeyboard.Open(inputtedNum[0], TouchScreenKeyboardType.NumberPad);
			break;
			case "inputbox_down" :
				selectKeybordUp = false;
				keyboard = TouchScreenKeyboard.Open(inputtedNum[1], TouchScreenKeyboardType.NumberPad);
			break;
		}
	}
	
	/// <summary>
	/// Digits are drawn right to left. For "12" on the upper panel, slot 0 gets st4_desknum_2 and
	/// slot 1 gets st4_desknum_1, and slots left unused stay at 0 from initPanel. The two loops
	/// index differently but visit the same characters in the same order.
	/// </summary>
	void viewNum(bool upDown){
		int num = 0;
		if(upDown){
			initPanel(upDown);
			for(int i = inputtedNum[0].Length; 0 < i; i--){
				num_up[num].GetComponent<tk2dSprite>().SetSprite("st4_desknum_"+inputtedNum[0].Substring(i-1, 1));
				num++;
			}
		answerCheck(upDown);
		}else{
			initPanel(upDown);
			for(int i = (inputtedNum[1].Length-1); 0 <= i; i--){
				num_down[num].GetComponent<tk2dSprite>().SetSprite("st4_desknum_"+inputtedNum[1].Substring(i, 1));
				num++;
			}
			answerCheck(upDown);
		}
	}
	
	/// <summary>
	/// Accepts 1 to 3 characters, each equal to some entry of checkStrings; empty or longer text
	/// fails, which limits viewNum to at most three slots.
	/// </summary>
	public bool numCheck(){
		int flg = 0;
		if(0 < inputStr.Length && inputStr.Length <= 3){
			for(int i = 0; i < inputStr.Length; i++){
				flg = 0;
				for(int j = 0; j < checkStrings.Length; j++){
					if(checkStrings[j] == inputStr.Substring(i, 1)){
						flg++;
					}
				}
				if(flg == 0){
					return false;
				}
			}
			return true;
		}
		return false;
	}

	
	/// <summary>
	/// Flags only ever turn true here, so a panel solved once stays solved even if its text changes
	/// later; appearDiaryFlg follows once both are true.
	/// </summary>
	void answerCheck(bool udPanel){
		if(udPanel){
			if(inputtedNum[0] == "12"){
				answerFlg[0] = true;
			}
		}else{
			if(inputtedNum[1] == "120"){
				answerFlg[1] = true;
			}	
		}
		
		if(answerFlg[0] == true && answerFlg[1] == true){
			appearDiaryFlg = true;
		}
	}
	
	void initPanel(bool panel){
		if(panel){
			for(int i = 0; i < num_up.Length; i++){
				num_up[i].GetComponent<tk2dSprite>().SetSprite("st4_desknum_0");
			}
		}else{
			for(int i = 0; i < num_down.Length; i++){
				num_down[i].GetComponent<tk2dSprite>().SetSprite("st4_desknum_0");
			}
		}
	}
	
	/// <summary>
	/// While the hooking item is in use, the screen and its formula toggle together; without it
	/// they can only be hidden.
	/// </summary>
	void pullScreen(){
		if(useHookingCheck){
			if (screenPullCheck == false){
				screenPullCheck = true;
				screen.GetComponent<Renderer>().enabled = true;
				screen_fomula.GetComponent<Renderer>().enabled = true;
			}else{
				screenPullCheck = false;
				screen.GetComponent<Renderer>().enabled = false;
				screen_fomula.GetComponent<Renderer>().enabled = false;
			}
		}else{
			if(screenPullCheck){
				screenPullCheck = false;
				screen.GetComponent<Renderer>().enabled = false;
				screen_fomula.GetComponent<Renderer>().enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Does nothing until both panels are solved; the diary's collider is enabled only after its
	/// overlay fades from 0.7 to 0 over one second.
	/// </summary>
	void appearDiary(){
		if(appearDiaryFlg){
			diary.SetActive(true);
			diarySprite = diary.GetComponent<tk2dSprite>();
			iTween.ValueTo(gameObject, iTween.Hash("from", 0.7f, "to", 0f,"time", 1f, 
												"onupdate", "diaryFade", "oncomplete", "unlock"));
		}
	}
	
	void diaryFade(float value) {
		diaryFadeSprite.color = new Color(diaryFadeSprite.color.r, diaryFadeSprite.color.g, diaryFadeSprite.color.b, value);
	}
	
	void unlock(){
		diary.GetComponent<BoxCollider>().enabled = true;
	}
	
	void getDiary(string objName){
		diary.SetActive(false);
		diaryUp.SetActive(false);
		upscreen.SendMessage("onClearFlg");
		upscreen.SendMessage("offScreen", objName);
	}
	
	void useItemName(string itemName){
		Debug.Log("receiveItem-----"+itemName);
		switch (itemName){
			case "hooking" :
				if(useHookingCheck == false){
					useHookingCheck = true;
				}else{
					useHookingCheck = false;
				}
			break;
		}
	}
	
	void selifOff(string type){	
		switch(type){
			case "talk":
				if(!sisterAppearFlg){
					sisterAppearFlg = true;
					StartCoroutine("sisterMove");
				}
			break;
			case "common":
			break;
		}
	}
}
