/*
 * Runs a stage with a pencil case, a four-key combination lock, a chest and a TV that reveals a
 * diary. Tapping a key cycles its value, and numCheck tests the combination after every tap; a
 * full match fades the lock out and then deactivates it. Opening the chest shows the remote. While
 * the remote item is active, tvOn fades the diary in and makes it tappable, and getDiary reports
 * the clear to upscreen.
 */
using UnityEngine;

public class stage5 : MonoBehaviour {

	public GameObject stagemanager;
	public GameObject itemmanager;
	public GameObject upscreen;
	public GameObject case_close;
	public GameObject case_open;
	public GameObject deskPencils;
	public GameObject keyLock;
	public int[] keyNum;
    tk2dSprite keylocksprite;
    public GameObject[] keyBtns;
	
	public tk2dSprite[] keySprite;
	public int[] correctAnswer;
	
	public tk2dSprite chestSprite;
	public GameObject remocon;
    public tk2dSpriteCollectionData chestdata; 
	public bool remoconFlg;
	
	public GameObject diary;
	public tk2dSprite diarySprite;
	public tk2dSprite diaryFadeSprite;
	
	public GameObject tv;
	
	void Start () {
	}
	
	void caseTap(){
		case_close.SetActive(false);
		case_open.SetActive(true);
		deskPencils.SetActive(true);
	}
	
	/// <summary>
	/// Each tap moves that key's value through 1 to 4 and wraps 4 back to 1 (3 becomes 4, 4 becomes
	/// 1), then updates its sprite and rechecks the combination.
	/// </summary>
	void lockTap(string key){
		switch(key){
			case "key1" :
				if(keyNum[0] == 4){
					keyNum[0] = 1;	
				}else{
					keyNum[0]++;
				}
				keySprite[0].SetSprite("st5_key_"+keyNum[0]);
				numCheck();
			break;
			case "key2" :
				if(keyNum[1] == 4){
					keyNum[1] = 1;	
				}else{
					keyNum[1]++;
				}
				keySprite[1].SetSprite("st5_key_"+keyNum[1]);
				numCheck();
			break;
			case "key3" :
				if(keyNum[2] == 4){
					keyNum[2] = 1;	
				}else{
					keyNum[2]++;
				}
				keySprite[2].SetSprite("st5_key_"+keyNum[2]);
				numCheck();
			break;
			case "key4" :
				if(keyNum[3] == 4){
					keyNum[3] = 1;	
				}else{
					keyNum[3]++;
				}
				keySprite[3].SetSprite("st5_key_"+keyNum[3]);
				numCheck();
			break;
		}
	}
	
	/// <summary>
	/// Counts keys that match correctAnswer position by position. When four match, the key buttons'
	/// colliders are disabled so the solved combination can't change. The lock and the four key
	/// sprites then fade from 1 to 0 over 0.8 seconds, and unlock deactivates the lock.
	/// </summary>
	void numCheck(){
		int cnt = 0;
		for(int i = 0; i < keyNum.Length; i++){
			if(keyNum[i] == correctAnswer[i]){
				cnt++;
			}
		}
		if(cnt == 4){
			for(int i = 0; i < keyBtns.Length; i++){
				keyBtns[i].GetComponent<BoxCollider>().enabled = false;
			}
			keylocksprite = keyLock.GetComponent<tk2dSprite>();
			iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f,"time", 0.8f, 
												"onupdate", "keylockFade", "oncomplete", "unlock"));
		}
	}
	
    void keylockFade(float value) {
		keylocksprite.color = new Color(keylocksprite.color.r, keylocksprite.color.g, keylocksprite.color.b, value);
		keySprite[0].color = new Color(keySprite[0].color.r, keySprite[0].color.g, keySprite[0].color.b, value);
		keySprite[1].color = new Color(keySprite[1].color.r, keySprite[1].color.g, keySprite[1].color.b, value);
		keySprite[2].color = new Color(keySprite[2].color.r, keySprite[2].color.g, keySprite[2].color.b, value);
		keySprite[3].color = new Color(keySprite[3].color.r, keySprite[3].color.g, keySprite[3].color.b, value);
	}
	
    void unlock(){
		keyLock.SetActive(false);
	}
	
	void openChest(){
		chestSprite.SetSprite(chestdata, "bg_chest-open");
		remocon.SetActive(true);
	}
	
	/// <summary>
	/// Acts only while useItemName has set remoconFlg. It disables the TV collider, then fades
	/// diaryFadeSprite from 0 to 1 and diarySprite from 0 to 0.4 together; the diary's collider is
	/// enabled when the first fade ends.
	/// </summary>
	void tvOn(){
		if(remoconFlg){
			tv.GetComponent<BoxCollider>().enabled = false;
			diary.SetActive(true);
			
			iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f,"time", 1f, 
												"onupdate", "tvDiaryFade", "oncomplete", "unlockDiary"));
			iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", .4f, "time", 1f,
												"onupdate", "tvFade"));
		}
	}
	
	void tvFade(float value){
		diarySprite.color = new Color(diarySprite.color.r, diarySprite.color.g, diarySprite.color.b, value);
	}
	
	void tvDiaryFade(float value) {
		diaryFadeSprite.color = new Color(diaryFadeSprite.color.r, diaryFadeSprite.color.g, diaryFadeSprite.color.b, value);
	}
	
	void unlockDiary(){
		diary.GetComponent<BoxCollider>().enabled = true;
	}
	
	void getDiary(string objName){
		upscreen.SendMessage("onClearFlg");
		upscreen.SendMessage("offScreen", objName);
	}
	
	/// <summary>
	/// Each "remocon" message flips remoconFlg, so a second use turns it back off.
	/// </summary>
	void useItemName(string itemName){
		Debug.Log("receiveItem-----"+itemName);
		switch (itemName){
			case "remocon" :
				if(!remoconFlg){
					remoconFlg = true;
				}else{
					remoconFlg = false;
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
