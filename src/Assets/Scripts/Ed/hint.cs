/*
 * Shows the hint for the current scene and swaps it for that scene's answer on request. Both texts
 * come from resources named after the active scene. hintToAnswer replaces the hint, sets the tag
 * sprite to the answer state and hides the movie button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class hint : MonoBehaviour {
	private string hintText;
	private string answerText;
	public UnityEngine.UI.Text Text;
	public tk2dSprite stateTag;
	public GameObject answerMovieBtn;

	void Awake () {
	}

	// Use this for initialization
	void Start () {
		StartCoroutine ("loadHint");
	}
	
	private IEnumerator loadHint (){
		ResourceRequest hintTextRequest = Resources.LoadAsync("himawari/hint/" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		ResourceRequest answerTextRequest = Resources.LoadAsync("himawari/answer/" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		
		Text.text = hintTextRequest.asset.ToString();
		answerText = answerTextRequest.asset.ToString();
		yield return 0;
	}
	void hintToAnswer () {
		Text.text = answerText;
		stateTag.SetSprite("btn_answer");
		answerMovieBtn.SetActive (false);
	}
}
