/*
 * Connects the ad plugins to the game. Banner and rectangle views are shown or hidden on request,
 * and an interstitial is loaded at start and shown whenever the app resumes. A reward movie
 * reveals the hint answer.
 */
using UnityEngine;
using System.Collections;
using NendUnityPlugin.AD;

public class admanager : MonoBehaviour
{
	public NendAdBanner banner;
	public NendAdBanner rectangle;
	public AdfurikunMovieRewardUtility adfurikun;
	public GameObject hintview;
	
	void Start ()
	{
		// Registers this object as the receiver of reward-movie status callbacks, which arrive in
		// MovieRewardCallback.
		adfurikun.setMovieRewardSrcObject (gameObject);
		NendAdInterstitial.Instance.Load ("YOUR_NEND_API_KEY", "YOUR_NEND_SPOT_ID");
	}
	void playMovie () {
		adfurikun.playMovieReward ();
	}
	void rectangleShow () {
		rectangle.Show ();
	}
	void rectangleHide () {
		rectangle.Hide ();
	}
	
	void OnApplicationPause (bool pauseStatus)
	{
		if (pauseStatus) {
			
		} else {
			NendAdInterstitial.Instance.Show ("YOUR_NEND_SPOT_ID");
		}
	}
	
	private void MovieRewardCallback (ArrayList vars)
	{
		// The first entry must be a boxed int, because unboxing any other type throws
		// InvalidCastException.
		int finishCode = (int)vars [0];
		
		AdfurikunMovieRewardUtility.ADF_MovieStatus status = (AdfurikunMovieRewardUtility.ADF_MovieStatus)finishCode;
		switch (status) {
			// ムービーの再生準備が完了した際にコールバックする
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PrepareFinish:
			Debug.Log ("===========準備完了");
			break;
			
			// ムービーの再生開始動画表示時にコールバックする
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PlayStart:
			Debug.Log ("===========再生開始");
			break;
			
			// ムービーの再生完了
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PlayFinish:
			Debug.Log ("===========再生完了");
			hintview.SendMessage("hintToAnswer");
			break;
			
			// ムービーの再生失敗
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PlayFailure:
			Debug.Log ("===========再生失敗");
			// A failed playback reveals the answer just as a finished one does.
			hintview.SendMessage("hintToAnswer");
			break;
			
			// ムービーが閉じられた際にコールバックする
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.AdClose:
			Debug.Log ("===========動画を閉し");
			break;
		}
	}
	
	public static void BindShowGoodAd() {
		
		AndroidJavaClass bridge = new AndroidJavaClass ("com.fmt.goodadbrige.GoodADBrigeON");
		AndroidJavaClass player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		// Calls the static showGoodAd method of the Java bridge class and passes the current
		// Android activity.
		bridge.CallStatic("showGoodAd",activity);
	}
	
}
