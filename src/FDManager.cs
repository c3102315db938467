/*
 * Runs screen fades by tweening the alpha of a CanvasGroup on the object named "fadeImg" with
 * iTween. iTween calls FadeUpdate and the completion methods by name on that object. So this
 * component must sit on it, and its Start must run before any fade is requested. nowFadeFlg is
 * true while a fade runs. Each completion clears it, except the scene-change fade, which loads a
 * scene instead.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class FDManager : MonoBehaviour
{	
	//フェードがスタートするまでの時間設定
	private static GameObject fadeObj;
	private CanvasGroup fadeImg;
	private static float fadeTime = 0.5f;
	private static float halfFadeTime = 0.3f;
	public static bool nowFadeFlg = true;
	/// <summary>
	/// There is one slot for all callers: a second sceneFade(action) before the first finishes
	/// replaces the pending action.
	/// </summary>
	private static Action callback;

	public enum sceneid{
		title = 1,		//TITLE
		game = 2,		//GAME
		instshow = 3,	//操作説明
		result = 4,		//リザルト
		rankchk = 5,	//ランキング認証
		rank = 6,
	}
	void Start(){
		fadeObj = GameObject.Find("fadeImg");
		fadeImg = fadeObj.GetComponent<CanvasGroup>();
	}
	void Update(){
	}

	//シーンフェードアウト
	public static void sceneFade(){
		nowFadeFlg = true;
		Hashtable ht = new Hashtable();
		ht.Add ("from", 1f);
		ht.Add ("to", 0f);
		ht.Add ("time", fadeTime);
		ht.Add ("onupdate", "FadeUpdate");
		ht.Add ("oncomplete", "FadeOutComp");
		iTween.ValueTo (fadeObj, ht);
	}

	//シーンフェードアウトコールバック
	public static void sceneFade( Action action){
		nowFadeFlg = true;
		callback = action;
		Hashtable ht = new Hashtable();
		ht.Add ("from", 1f);
		ht.Add ("to", 0f);
		ht.Add ("time", fadeTime);
		ht.Add ("onupdate", "FadeUpdate");
		ht.Add ("oncomplete", "FadeOutComp2");
		iTween.ValueTo (fadeObj, ht);
	}

	private void FadeOutComp(){
		nowFadeFlg = false;
	}

	//フェードアウトコールバック
	private void FadeOutComp2(){
		// The action is invoked with no null check, so sceneFade(action) needs a non-null action.
		// The flag clears only after the action returns.
		callback ();
		nowFadeFlg = false;
	}

	//シーンフェードインスタート
	public static void nextScene(sceneid id){
		nowFadeFlg = true;
		Hashtable ht = new Hashtable();
		ht.Add ("from", 0f);
		ht.Add ("to", 1f);
		ht.Add ("time", fadeTime);
		ht.Add ("onupdate", "FadeUpdate");
		ht.Add ("oncomplete", "FadeInComp" );
		ht.Add ("oncompleteparams", id);
		iTween.ValueTo (fadeObj, ht);
	}
		
	//シーンフェードインコンプリートCallBack
	private void FadeInComp(sceneid id){
		// An id outside the six enum values matches no case, so no scene loads and nowFadeFlg
		// stays true.
		switch (id) {
		case (sceneid.title):	//タイトル
			SceneManager.LoadScene("Title");
			break;
		case (sceneid.game):	//ゲーム画面
			SceneManager.LoadScene("Game");
			break;
		case (sceneid.instshow):	//操作説明
			SceneManager.LoadScene("InstShow");
			break;
		case (sceneid.result):	//リザルト
			SceneManager.LoadScene("Result");
			break;
		case (sceneid.rankchk):	//ランキング認証
			SceneManager.LoadScene ("RankingChk");
			break;
		case (sceneid.rank):	//ランキング
			SceneManager.LoadScene ("Ranking");
			break;
		}
	}
	public static void halfFadeIn(){
		nowFadeFlg = true;
		Hashtable ht = new Hashtable();
		ht.Add ("from", 0f);
		ht.Add ("to", 0.7f);
		ht.Add ("time", halfFadeTime);
		ht.Add ("onupdate", "FadeUpdate");
		ht.Add ("oncomplete", "FadeOutComp");
		iTween.ValueTo (fadeObj, ht);
	}
	public static void halfFadeOut(){
		nowFadeFlg = true;
		Hashtable ht = new Hashtable();
		ht.Add ("from", 0.7f);
		ht.Add ("to", 0f);
		ht.Add ("time", halfFadeTime);
		ht.Add ("onupdate", "FadeUpdate");
		ht.Add ("oncomplete", "FadeOutComp");
		iTween.ValueTo (fadeObj, ht);
	}
	//シーンフェードUpdate
	private void FadeUpdate(float fade){
		fadeImg.alpha = fade;
	}
}
