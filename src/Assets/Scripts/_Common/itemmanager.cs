/*
 * Keeps an item inventory of slots, each holding its box object's name, whether it is filled and
 * whether its item is selected. getItem moves a picked item's box object into the first free slot,
 * useItem selects, zooms or deselects, and deleatItem empties a slot. The zoom flag set by
 * onScreenFlg/offScreenFlg decides whether tapping a selected item zooms it or deselects it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class itemmanager : MonoBehaviour {
	public GameObject[] itemBox;
	public string[] inBoxObj; //itemPosにはいっているオブジェクト
	public bool[] useBoxFlg; //itemPosにはいっているかどうかのフラグ
	public bool[] useItemFlg; //itemPosに入っているアイテムが使われている場合
	public bool upScreenFlg; //ズームした状態であるかどうか
	
	public GameObject upscreen;
	public GameObject stagemanager;
	public GameObject uimanager;
	public GameObject selifmanager;

	private string getItemnName;
	private string targetItem;
	
	// Use this for initialization
	void Start () {
		// The three arrays are sized to itemBox, so index i in each refers to the same slot.
		int boxNum = itemBox.Length;
		inBoxObj = new string[boxNum];
		useBoxFlg = new bool[boxNum];
		useItemFlg = new bool[boxNum];
	}
	
	void getItem(string itemName) {
		for(int i=0; i<itemBox.Length; i++) {
			if (!useBoxFlg[i]) {
				Destroy(GameObject.Find(itemName).GetComponent<tk2dButton>());
				// Example: "key_up" gives getItemnName "key" and targetItem "key_box"; a plain
				// "key" becomes "key_up" first, so both forms reach the same box object.
				getItemnName = itemName.Replace("_up",string.Empty);
				Destroy(GameObject.Find(getItemnName));
				if (!itemName.Contains("_up")) {
					itemName = itemName + "_up";
				}
				targetItem = itemName.Replace("_up", "_box");
				Vector3 itemPos = itemBox[i].transform.position;
				GameObject target = GameObject.Find (targetItem);
				target.transform.position = new Vector3(itemPos.x, itemPos.y, target.transform.position.z);
				inBoxObj[i] = targetItem;
				useBoxFlg[i] = true;
				upscreen.SendMessage ("offScreen", itemName);
				selifmanager.SendMessage("commonSelif", getItemnName);
				// Only the first free slot is filled; when every slot is full the item is left
				// untouched.
				break;
			}
		}
	}
	
	void useItem(string itemName) {
		for(int i=0; i<itemBox.Length; i++) {
			if(inBoxObj[i] == itemName) {
				tk2dSprite targetSp = itemBox[i].GetComponent<tk2dSprite>();
				// Tapping a selected item zooms it if not zoomed and deselects if zoomed; tapping
				// another item first deselects the others, reporting each to the stage manager,
				// then selects it.
				if (useItemFlg[i] && !upScreenFlg) {
					Debug.Log ("upItem-----" + itemName);
					itemName = itemName.Replace("_box", string.Empty);
					upItem (itemName);
				} else if (useItemFlg[i] && upScreenFlg) {
					unUseItem ();
				} else {
					for(int j=0; j<itemBox.Length; j++) {
						if(useItemFlg[j]) {
							tk2dSprite sp = itemBox[j].GetComponent<tk2dSprite>();
							sp.SetSprite("iten_box_off");
							useItemFlg[j] = false;
							stagemanager.SendMessage("useItemName", (inBoxObj[j].Replace("_box",string.Empty)));
							Debug.Log ("unUseItem-----" + inBoxObj[j]);
						}
					}
					Debug.Log ("useItem-----" + itemName);
					targetSp.SetSprite("iten_box_on");
					useItemFlg[i] = true;
					stagemanager.SendMessage("useItemName", (itemName.Replace("_box", string.Empty)));
				}
				break;
			}
		}
	}

	void upItem(string upItemName) {
		uimanager.SendMessage ("menuOff");
		upscreen.SendMessage ("onItemUp");
		upscreen.SendMessage ("onScreen", upItemName);
	}

	void unUseItem () {
		// Each outer pass clears the first selected slot it finds, telling the stage manager the
		// item name without "_box".
		for(int i=0; i<itemBox.Length; i++) { 
			for(int j=0; j<itemBox.Length; j++) {
				if(useItemFlg[j]) {
					tk2dSprite sp = itemBox[j].GetComponent<tk2dSprite>();
					sp.SetSprite("iten_box_off");
					useItemFlg[j] = false;
					stagemanager.SendMessage("useItemName", (inBoxObj[j].Replace("_box",string.Empty)));
					Debug.Log ("unUseItem-----" + inBoxObj[j]);
					break;
				}
			}
		}
	}

	void deleatItem(string deleatItemName) {
		// Callers pass the base name; the suffix matches the names stored in inBoxObj.
		deleatItemName = deleatItemName + "_box";
		Debug.Log ("deleatItem-----" + deleatItemName);

		for(int i=0; i<itemBox.Length; i++) {
			if(inBoxObj[i] == deleatItemName) {
				tk2dSprite sp = itemBox[i].GetComponent<tk2dSprite>();
				sp.SetSprite("iten_box_off");
				useItemFlg[i] = false;
				useBoxFlg[i] = false;
				Destroy(GameObject.Find(deleatItemName));
			}
		}
	}
	
	void onScreenFlg() {
		upScreenFlg = true;
	}
	void offScreenFlg() {
		upScreenFlg = false;
	}
}
