/*
 * Runs the puzzles of one stage. Watering the potted plants makes their flowers appear. A
 * three-dial safe reveals the choke object once it is set to the right code. With choke selected,
 * a sketchbook tap shows blossoms, and after that a centering step blooms two more cherry sprites.
 * Item selection arrives through useItemName, which toggles waterFlg and chokeFlg, and bloom and
 * sketchBloom do nothing until their flag is on. Each fade is an iTween ValueTo from 0 to 1 that
 * calls a named method every frame with the current alpha, using sprites the starting method
 * stored in fields just before.
 */
using UnityEngine;
using System.Collections;

public class stage8 : MonoBehaviour {

//オブジェクト
	public GameObject stagemanager;
	public GameObject itemmanager;
	public GameObject upscreen;
	public GameObject stageview;
//植木鉢
	public GameObject[] planter;
	public GameObject[] planterFlower;
	public GameObject[] planterFlowerUp;
	tk2dSprite planterFlowerSprite;
	tk2dSprite planterFlowerUpSprite;
//金庫
	public GameObject key;
	public GameObject choke;
	public BoxCollider[] keysCollider;
	public tk2dSprite[] keys;
//金庫クリック数制御
	public Color[] keyColors;
	/// <summary>
	/// Current digit of each dial, cycled 0 to 9 by tapKey and compared entry by entry with
	/// correctAnswer.
	/// </summary>
	public int[] keyCount;
	public int[] correctAnswer;
//アイテム使用フラグ
	public bool waterFlg;
	public bool chokeFlg;
//花の咲く枝
	public GameObject sketchBook;
	public GameObject sketchBlossoms;
	tk2dSprite sketchCherrySprite;
	bool sketchBlossomsFlg;
	public GameObject[] Blossoms;
	tk2dSprite cherrySprite_l;
	tk2dSprite cherrySprite_r;


	void Start () {
		for(int i=0; i<keys.Length; i++){
			keyColors[i]=keys[i].color;
		}
	}

/*観葉植物処理*/
	void bloom(string pName){
		// Acts only while the watering item is selected. The tapped name has "_up" replaced by
		// "_flower", so "a_up" becomes "a_flower". Every planterFlower with that name is shown,
		// and its planter collider is turned off so it cannot bloom twice.
		if(waterFlg){
			string name = pName.Replace("_up","_flower");
			for(int i=0; i<planterFlower.Length; i++){
				if(name == planterFlower[i].name){
					planter[i].GetComponent<BoxCollider>().enabled = false;
					planterFlower[i].SetActive(true);
					planterFlowerUp[i].SetActive(true);
					bloomFade(i);
				}
			}
		}
	}
	void bloomFade(int bloomNum){
		//前の花のフェードを終わらせてから次の花に移る
		if(planterFlowerSprite!=null){
			// Snaps the previous flower to full alpha before the fields below are pointed at the
			// new one, so it is not left half faded.
			Fade(1f);
		}
		planterFlowerUpSprite = planterFlowerUp[bloomNum].GetComponent<tk2dSprite>();
		planterFlowerSprite = planterFlower[bloomNum].GetComponent<tk2dSprite>();
		iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",1f,"time",0.6f,"onupdate","Fade"));
	}
	void Fade(float value){
		planterFlowerUpSprite.color=new Color(planterFlowerUpSprite.color.r,planterFlowerUpSprite.color.g,planterFlowerUpSprite.color.b,value);
		planterFlowerSprite.color=new Color(planterFlowerSprite.color.r,planterFlowerSprite.color.g,planterFlowerSprite.color.b,value);
	}


/*金庫処理*/
	void tapKey(string keyName){
		// key1, key2 and key3 map to dials 0 to 2; any other name falls through to dial 0.
		int i=0;
		switch(keyName){
		case "key1":
			i=0;
			break;
		case "key2":
			i=1;
			break;
		case "key3":
			i=2;
			break;
		}
		// Wraps 9 back to 0, so ten taps return a dial to where it began. The sprite name is built
		// from the digit, for example st8_tenkey_4.
		if(keyCount[i]==9){
			keyCount[i]=0;
			keys[i].SetSprite("st8_tenkey_"+keyCount[i]);
			keys[i].color = keyColors[i];
		}else{
			keyCount[i]++;
			keys[i].SetSprite("st8_tenkey_"+keyCount[i]);
			keys[i].color = keyColors[i];
		}
		answerCheck();
	}
	void answerCheck(){
		int answerCheck = 0;
		for(int i=0; i<correctAnswer.Length; i++){
			if(correctAnswer[i]==keyCount[i]){
				answerCheck++;
			}
		}
		// Opens only when all three dials match. The colliders are turned off first so the code
		// cannot change during the 0.8 second wait in chokeOpen.
		if(answerCheck == 3){
			for(int i=0; i<3; i++){
				keysCollider[i].enabled = false;
			}
			StartCoroutine("chokeOpen");
		}
	}
	IEnumerator chokeOpen(){
		yield return new WaitForSeconds (0.8f);
		key.SetActive(false);
		choke.SetActive(true);
	}
	void chokeUp(){
		this.upscreen.SendMessage("offScreen" , "chokeBox");
		this.upscreen.SendMessage("onScreen" , "choke");
	}


/*花の咲く枝*/
	void sketchBloom(){
		if(chokeFlg){
			sketchBook.GetComponent<BoxCollider>().enabled = false;
			sketchBlossomsFlg=true;
			sketchBlossoms.SetActive(true);
			sketchCherryFade();

		}
	}
	void sketchCherryFade(){
		sketchCherrySprite = sketchBlossoms.GetComponent<tk2dSprite>();
		iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",1f,"time",0.6f,"onupdate","sketchCherrySpriteFade"));
	}
	void sketchCherrySpriteFade(float value){
		sketchCherrySprite.color = new Color(sketchCherrySprite.color.r,sketchCherrySprite.color.g,sketchCherrySprite.color.b,value);
	}

	void moveCenter(){
		// Set only by sketchBloom, so centering the room blooms the cherry only after the
		// sketchbook has bloomed.
		if(sketchBlossomsFlg){
			stageview.SendMessage("centerRoom");
			bloomingCherry();
		}
	}

	void bloomingCherry(){
		for(int i=0; i<Blossoms.Length; i++){
			Blossoms[i].SetActive(true);
		}
		bloomCherryFade();
	}
	void bloomCherryFade(){
		// Expects Blossoms to hold at least two entries; the first two fade in together over 0.8
		// seconds.
		cherrySprite_l = Blossoms[0].GetComponent<tk2dSprite>();
		cherrySprite_r = Blossoms[1].GetComponent<tk2dSprite>();
		iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",1f,"time",0.8f,"onupdate","CherrySpriteFade"));
	}
	void CherrySpriteFade(float value){
		cherrySprite_l.color = new Color(cherrySprite_l.color.r,cherrySprite_l.color.g,cherrySprite_l.color.b,value);
		cherrySprite_r.color = new Color(cherrySprite_r.color.r,cherrySprite_r.color.g,cherrySprite_r.color.b,value);
	}

	void bloomSuccess(){
		stagemanager.SendMessage("stageclear");
	}

	void useItemName(string itemName){
		Debug.Log("receiveItem-----" + itemName );
		switch(itemName){
		case "watering" :
			// Selecting the same item again clears its flag.
			if(!waterFlg){
				waterFlg = true;
			}else{
				waterFlg = false;
			}
			break;
		case "choke" :
			if(!chokeFlg){
				chokeFlg = true;
			}else{
				chokeFlg = false;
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
