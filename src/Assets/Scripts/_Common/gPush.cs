/*
 * On wake, initializes GrowthPush with the inspector-set id, environment, debug flag and sender
 * id, then tracks a Launch event, sets device tags and clears the badge.
 */
using System;
using UnityEngine;


//グロースプッシュのJAVAクラスのメソッドを呼び出す
//このクラスはゲームメインで使い回すもの。
public class gPush : MonoBehaviour {
	//グロースプッシュ初期化処理
	//シーン起動時に１回だけ発火する！
	public int applicationId;
	public string secret = "secret";
	public bool debug = true;
	public GrowthPush.Environment environment = GrowthPush.Environment.Development; //開発時はDevelopment、本番はProductionにする
	public string senderId = "senderId";
	
	void Awake () {
		GrowthPush.Initialize(applicationId, secret, environment, debug, senderId);
		GrowthPush.TrackEvent("Launch");
		GrowthPush.SetDeviceTags();
		GrowthPush.ClearBadge(); // バッジを0にする
	}
}
