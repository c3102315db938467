/*
 * At start, asks the banner endpoint for this app's entry and keeps the first comma-separated
 * field of the reply in the static appURL.
 */
using System.Collections;
using UnityEngine;

//バナー先URL取得
public class HttpRequestManager : MonoBehaviour
{
	public static string appURL = string.Empty;

	void Start()
	{
		StartCoroutine(HttpGetBanner(Common.Define.DB_GETBANNER + "?os=1&aid=" + Common.Define.APP_ID));
	}

	IEnumerator HttpGetBanner(string url)
	{
		WWW www = new WWW(url);
		yield return www;

		if (www.error != null)
		{
			Debug.Log("バナー取得失敗");
			yield break;
		}

		string url_str = www.text.Split(',')[0];
		// On a failed request, an "error" field or an empty field, appURL keeps its earlier value.
		if (url_str != "error" && url_str != string.Empty)
		{
			appURL = url_str;
		}
	}
}
