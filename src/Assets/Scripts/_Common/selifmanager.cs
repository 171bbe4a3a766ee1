/*
 * Plays dialogue in a scene from two CSV resources named after the active scene. Talk lines are
 * stepped through in order, and common lines are looked up by key. Each row gives a face index, a
 * character sprite name and the text, and the matching face is shown with that sprite. When the
 * box is closed, the type of the last dialogue is sent to the selifOff method on stageManager, and
 * a "tapAd" common line also triggers an Android ad.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class selifmanager : MonoBehaviour {
	public GameObject stageManager;
	public List<List<string>> seliflist = new List<List<string>>();
	public Dictionary<string, List<string>> commonSeliflist = new Dictionary<string, List<string>>();
	private string selifType;

	public GameObject selifCloseBtn;
	public tk2dSprite closeBtnSprite;
	public Button selifNextBtn;
	public int selifCount;
	public int selifPushCount;
	public GameObject[] faces;
	public Image[] faceLooks;
	public string faceNum;
	public string faceLookNum;
	public string selifText;
	public Text name;
	public Text selif;
	private bool adFlg;

	void Awake () {
		// Common rows are keyed by their first field and keep the rest, so entry [0] is the face
		// index. Dictionary.Add throws on a repeated key.
		string commonCsv = Resources.Load ("himawari/common/" + SceneManager.GetActiveScene().name).ToString();
		string[] commonStream = commonCsv.Split ("\n" [0]);
		for(int i=0; i < commonStream.Length; i++) {
			string[] commonCsvSplit = commonStream[i].Split (","[0]);
			List<string> commonList = new List<string> ();
			for (int j=1; j < commonCsvSplit.Length; j++) {
				commonList.Add (commonCsvSplit[j]);
			}
			commonSeliflist.Add (commonCsvSplit[0], commonList);
		}

		string csv = Resources.Load ("himawari/talk/" + SceneManager.GetActiveScene().name).ToString();
		// Trailing whitespace is trimmed so that no empty row follows the last talk line and
		// selifCount counts only real rows.
		string[] stream = csv.TrimEnd ().Split ("\n" [0]);
		for(int i=0; i < stream.Length; i++) {
			string[] csvSplit = stream[i].Split (","[0]);
			List<string> list = new List<string> ();
			for (int j=0; j < csvSplit.Length; j++) {
				list.Add (csvSplit[j]);
			}
			seliflist.Add (list);
		}
	}

	//key名からセリフ呼び出し
	void commonSelif(string name) {
		//アドかどうか
		if (name == "tapAd") {
			adFlg = true;
		}

		selifType = "common";
		for (int index = 0; index < faces.Length; index++) {
			if (faces[index].activeSelf) {
				faces[index].SetActive (false);
			}
		}
		selifCloseBtn.SetActive (true);
		// int.Parse throws on a non-numeric face field, and an unknown key throws
		// KeyNotFoundException.
		faces [int.Parse (commonSeliflist[name][0])].SetActive (true);
		faceLooks [int.Parse (commonSeliflist[name][0])].sprite 
			= Resources.Load<Sprite>("himawari/character/" + commonSeliflist[name][1]);
		selif.text = commonSeliflist[name][2];
		closeBtnOn ();
	}


	void selifStart () {
		selifType = "talk";
		selifCloseBtn.SetActive (true);
		for (int index = 0; index < faces.Length; index++) {
			if (faces[index].activeSelf) {
				faces[index].SetActive (false);
			}
		}
		// selifPushCount is not reset here, so a later selifStart resumes where the previous talk
		// stopped.
		selifCount = seliflist.Count;
		faces [int.Parse (seliflist[selifPushCount][0])].SetActive (true);
		faceLooks [int.Parse (seliflist[selifPushCount][0])].sprite 
			= Resources.Load<Sprite>("himawari/character/" + seliflist[selifPushCount][1]);
		selif.text = seliflist[selifPushCount][2];
	}

	public void selifNext () {
		faces [int.Parse (seliflist[selifPushCount][0])].SetActive (false);
		selifPushCount++;
		faces [int.Parse (seliflist[selifPushCount][0])].SetActive (true);
		faceLooks [int.Parse (seliflist[selifPushCount][0])].sprite 
			= Resources.Load<Sprite>("himawari/character/" + seliflist[selifPushCount][1]);
		selif.text = seliflist[selifPushCount][2];
		
		//最後のセリフか、次のセリフがskipならクローズボタン表示
		if (selifPushCount == selifCount-1 || seliflist[selifPushCount+1][2] == "skip") {
			closeBtnOn();
			selifPushCount = selifPushCount+2;
			return;
		}
	}
	
	void closeBtnOn() {
		selifNextBtn.interactable = false;
		closeBtnSprite.color = new Color (closeBtnSprite.color.r, closeBtnSprite.color.g, closeBtnSprite.color.b, 255f);
		selifCloseBtn.GetComponent<BoxCollider>().enabled = true;
	}
	
	void selifClose() {
		closeBtnSprite.color = new Color (closeBtnSprite.color.r, closeBtnSprite.color.g, closeBtnSprite.color.b, 0.5f);
		selifNextBtn.interactable = true;
		selifCloseBtn.GetComponent<BoxCollider>().enabled = false;
		selifCloseBtn.SetActive (false);
		talkCallBack ();
		// The ad is shown only after talkCallBack has been sent, and the flag is cleared so one
		// tapAd line leads to one ad.
		if (adFlg) {
			adFlg = false;
			BindShowGoodAd ();
		}
	}

	void talkCallBack() {
		stageManager.SendMessage ("selifOff", selifType);
	}

	public static void BindShowGoodAd() {

		AndroidJavaClass bridge = new AndroidJavaClass ("com.fmt.goodadbrige.GoodADBrigeON");
		AndroidJavaClass player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		bridge.CallStatic("showGoodAd",activity);
	}
}
