/*
 * Keeps static state shared between scenes (score, ranking transition kind, tweet URL) and
 * provides pop-in and pop-out window animations driven by iTween.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

//共通処理
public class CommonItem : MonoBehaviour
{	
	//ゲームデータ用
	public static int nowScore;	//今のスコア
	
	//ランキングデータ用
	public static int rankSeniKbn;	//遷移区分 0:ランクインせん 1:ランクイン選前 2:ランクイン選後
	public static Vector3 s;
	public static string tweetURL=String.Empty;

	/// <summary>
	/// Scale is reset to zero first so the bounce always grows from nothing. Assigning a Vector2
	/// also sets z to 0, which ScaleTo leaves unchanged.
	/// </summary>
	public static void openWin(GameObject obj){
		obj.GetComponent<Transform>().localScale =new Vector2(0f,0f);
		Hashtable ht = new Hashtable();
		ht.Add("x", 1);
		ht.Add("y", 1);
		ht.Add("time", 0.5f);
		ht.Add("easeType", iTween.EaseType.easeOutBounce);
		iTween.ScaleTo(obj, ht);
	}
	public static void closeWin(GameObject obj){
		Hashtable ht = new Hashtable();
		ht.Add("x", 0);
		ht.Add("y", 0);
		ht.Add("time", 0.3f);
		ht.Add("easeType", iTween.EaseType.easeInBack);
		iTween.ScaleTo(obj, ht);
	}

}
