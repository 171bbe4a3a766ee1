/*
 * Runs a stage where a name typed on the touch keyboard opens the way to a diary. Update polls the
 * keyboard opened by onKeyborad and passes hiragana-only text on to answerCheck. A matching name
 * closes the note view, moves hospital_up into view and fades the diary in. Taking the diary
 * restores hospital_up and sends the clear messages to upscreen.
 */
using UnityEngine;
using System.Collections;

public class stage6 : MonoBehaviour {

	public GameObject stagemanager;
	public GameObject itemmanager;
	public GameObject upscreen;
	
	TouchScreenKeyboard keyboard;
	public string inputStr;
	
	bool onKeybordFlg;

	public bool erasernFlg;
	
	public GameObject noteClose;
	public GameObject noteOpen;
	
	public GameObject diary;
	public tk2dSprite diarySprite;
	public tk2dSprite diaryFadeSprite;
	
	public GameObject diary_up;
	
	public GameObject note;
	
	public GameObject boardMark;
	Vector3 nBoardMarkPos;
	public int upCount;
	bool boardUpFlg;
	
	public GameObject hospital_up;
	Vector3 hospital_upnPos;
	
	Vector3 upPos = new Vector3(320f,480f,0);
	
	/// <summary>
	/// Positions are cached before anything moves, so boardMarkUp and getDiary can restore them.
	/// </summary>
	void Start () {
		nBoardMarkPos = boardMark.transform.localPosition;
		hospital_upnPos = hospital_up.transform.position;
	}
	
	/// <summary>
	/// Uses the collider's state as the toggle: while it is enabled, disables it and sets the
	/// mark's z to -81; otherwise re-enables it and restores the cached local position.
	/// </summary>
	void boardMarkUp(){
		if(boardMark.GetComponent<BoxCollider>().enabled == true){
			boardMark.GetComponent<BoxCollider>().enabled = false;
			boardMark.transform.localPosition = new Vector3(nBoardMarkPos.x, nBoardMarkPos.y,-81f);
		}else{
			boardMark.GetComponent<BoxCollider>().enabled = true;
			boardMark.transform.localPosition = nBoardMarkPos;
		}
	}
	
	void Update () {
	    if(onKeybordFlg == true){
            if(keyboard.done == true){
				inputStr = keyboard.text;
				
				if(strCheck()){
					viewStr();
				}else{
					initPanel();
				}
			   
			   onKeybordFlg = false;
			}
		}
	}
	
	void onKeyborad(){
		onKeybordFlg = true;
		keyboard = TouchScreenKeyboard.Open(inputStr, TouchScreenKeyboardType.Default);
	}
	
	/// <summary>
	/// True only for one or more characters that are all hiragana; empty input fails.
	/// </summary>
	public bool strCheck(){
		if (System.Text.RegularExpressions.Regex.IsMatch(inputStr, @"^\p{IsHiragana}+$")){
			return true;
		}else{
			return false;
		}
	}
	
	void viewStr(){
		answerCheck();
	}
	
	void initPanel(){

	}
	
	/// <summary>
	/// Needs an exact match; on success it closes note_up, disables the note's collider and moves
	/// the hospital view.
	/// </summary>
	void answerCheck(){
		if(inputStr == "えりか"){
			upscreen.SendMessage("offScreen", "note_up");
			note.GetComponent<BoxCollider>().enabled = false;
			moveHroom();
		}
	}
	
	void openNote(){
		noteClose.SetActive(false);
		noteOpen.SetActive(true);
	}
	
	void closeNote(){
	
	}

	void moveHroom(){
		hospital_up.transform.position = new Vector3(upPos.x ,upPos.y, hospital_up.transform.position.z);
		StartCoroutine("diaryFade");
	}
	
	/// <summary>
	/// After 0.8 seconds, activates the diary and runs two one-second tweens together: the overlay
	/// fades from 1 to 0 while the diary rises from 0.3 to 1. Only the second enables the diary's
	/// collider.
	/// </summary>
	IEnumerator diaryFade() {
		yield return new WaitForSeconds(0.8f);
		diary.SetActive (true);
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, 
											   "time", 1f, "onupdate", "FadeOut"));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.3f, "to", 1f, 
											   "time", 1f, "onupdate", "FadeIn", "oncomplete", "unlock"));
	}
	
	void FadeIn(float value) {
		diarySprite.color = new Color(diarySprite.color.r, diarySprite.color.g, diarySprite.color.b, value);
	}
	
	void FadeOut(float value) {
		diaryFadeSprite.color = new Color(diaryFadeSprite.color.r, diaryFadeSprite.color.g, diaryFadeSprite.color.b, value);
	}
	
	void unlock(){
		diary.GetComponent<BoxCollider>().enabled = true;
	}
	
	void dairyUp(){
		diary_up.SetActive(true);
	}
	
	/// <summary>
	/// Returns hospital_up to its cached x and y, keeping its current z, before sending the clear
	/// messages.
	/// </summary>
	void getDiary(string objName){
		diary.SetActive (false);
		hospital_up.transform.position = new Vector3(hospital_upnPos.x ,hospital_upnPos.y, hospital_up.transform.position.z);
		clear();
	}
	
	void clear(){
		upscreen.SendMessage("onClearFlg");
		upscreen.SendMessage("offScreen", "close");
	}
	
	void useItemName(string itemName){
		Debug.Log("receiveItem-----"+itemName);
		switch (itemName){
			case "remocon" :
				if(erasernFlg == false){
					erasernFlg = true;
				}else{
					erasernFlg = false;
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
