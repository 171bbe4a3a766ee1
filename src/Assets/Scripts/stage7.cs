/*
 * Runs the final flower puzzle of a stage along with a sister fade and chalk-box reveals. Each tap
 * on a flower cycles it through three sprite colours and mirrors the change on its mini copy.
 * answerCheck then compares all states with correctAnswer. Once clearFlg is set, clear centres the
 * room and reports stageclear to stagemanager after a short delay.
 */
using UnityEngine;
using System.Collections;

public class stage7 : MonoBehaviour {

	public GameObject stagemanager;
	public GameObject itemmanager;
	public GameObject upscreen;
	public GameObject stageview;
	public GameObject selifmanager;
	
	public bool clearFlg;
	public GameObject sister;
	tk2dSprite sisterSprite;
	public GameObject paper;
	
	public GameObject boardChokebox;
	public tk2dSprite boardChokeboxSprite;
	public tk2dSprite tvChokebox;
	
	public GameObject[] flowers;
	public GameObject[] miniFlowers;
	public int[] flowersStatus;
	public int[] correctAnswer;
	
	void Start(){
		sisterSprite = sister.GetComponent<tk2dSprite>();
	}
	
	/// <summary>
	/// Disables the sister's collider so the fade starts once. Alpha goes from 1 to 0 over two
	/// seconds, then paperOn enables the paper and sends selifStart.
	/// </summary>
	void fadeSister(){
		sister.GetComponent<BoxCollider>().enabled = false;
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f,"time", 2f, 
											   "onupdate", "fade", "oncomplete", "paperOn"));
	}
	
	void fade(float value) {
		sisterSprite.color = new Color(sisterSprite.color.r, sisterSprite.color.g, sisterSprite.color.b, value);
	}
	
	void paperOn(){
		paper.GetComponent<BoxCollider>().enabled = true;
		selifmanager.SendMessage("selifStart");
	}
	
	/// <summary>
	/// Finds the first flower with this name and cycles its state 0→1→2→3→1 (sprites _w, _r, _y,
	/// then _w again), so state 0 exists only at the start. Mini flowers with the same name get the
	/// matching small sprite.
	/// </summary>
	void changeFlower(string flower){
		for(int i = 0; i < flowers.Length; i++){
			if(flowers[i].name == flower){
				switch(flowersStatus[i]){
					case 0:
						flowers[i].GetComponent<tk2dSprite>().SetSprite("st7_paperflower_w_up");
						for(int j = 0; j < miniFlowers.Length; j++){
							if(miniFlowers[j].name == flower){
								miniFlowers[j].GetComponent<tk2dSprite>().SetSprite("st7_paperflower_w");
							}
						}
						flowersStatus[i] = 1;
						answerCheck();
					break;
					case 1:
						flowers[i].GetComponent<tk2dSprite>().SetSprite("st7_paperflower_r_up");
						for(int j = 0; j < miniFlowers.Length; j++){
							if(miniFlowers[j].name == flower){
								miniFlowers[j].GetComponent<tk2dSprite>().SetSprite("st7_paperflower_r");
							}
						}
						flowersStatus[i] = 2;
						answerCheck();
					break;
					case 2:
						flowers[i].GetComponent<tk2dSprite>().SetSprite("st7_paperflower_y_up");
						for(int j = 0; j < miniFlowers.Length; j++){
							if(miniFlowers[j].name == flower){
								miniFlowers[j].GetComponent<tk2dSprite>().SetSprite("st7_paperflower_y");
							}
						}
						flowersStatus[i] = 3;
						answerCheck();
					break;
					case 3:
						flowers[i].GetComponent<tk2dSprite>().SetSprite("st7_paperflower_w_up");
						for(int j = 0; j < miniFlowers.Length; j++){
							if(miniFlowers[j].name == flower){
								miniFlowers[j].GetComponent<tk2dSprite>().SetSprite("st7_paperflower_w");
							}
						}
						flowersStatus[i] = 1;
						answerCheck();
					break;
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Compares states and answers index by index. If all are equal, it sets clearFlg and disables
	/// every flower collider; any mismatch clears it. For example, states {1,2} against answers
	/// {1,3} give cnt 1, so clearFlg is false.
	/// </summary>
	void answerCheck(){
		int cnt = 0;
		for(int i = 0; i < flowersStatus.Length; i++){
			if(flowersStatus[i] == correctAnswer[i]){
				cnt++;
			}
		}
		if(cnt == correctAnswer.Length){
			clearFlg = true;
			for(int i = 0; i < flowers.Length; i++){
				flowers[i].GetComponent<BoxCollider>().enabled = false;
			}
		}else{
			clearFlg = false;
		}
	}
	
	/// <summary>
	/// Acts only after the flowers are solved: centres the room, then clearpopUP waits 0.6 seconds
	/// before sending stageclear.
	/// </summary>
	void clear(){
		if(clearFlg == true){
			stageview.SendMessage("centerRoom");
			StartCoroutine("clearpopUP");
		}
	}
	
	IEnumerator clearpopUP(){
		yield return new WaitForSeconds(0.6f);
		stagemanager.SendMessage("stageclear");
		yield return 0;
	}
	
	void boradChokeopen(){
		boardChokebox.SetActive(true);
	}
	
	void boradChokeBoxopen(){
		boardChokeboxSprite.SetSprite("st7_chokebox2");
	}
	
	void tvChokeopen(){
		
		tvChokebox.SetSprite("st7_choke_open");
	}

	void getDiary(string objName){

	}
	
	void useItemName(string itemName){
		Debug.Log("receiveItem-----"+itemName);
		switch (itemName){
			case "remocon" :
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
