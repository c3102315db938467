/*
 * Saves, loads and deletes a user's data on a server through form posts, each run as a coroutine
 * on this singleton. Every request carries the uid and a token, the MD5 hex of the uid joined to a
 * fixed suffix. Callers may pass their own url, else the matching relative path below is used.
 * Answers arrive later through the callback, never during the call.
 */
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Welletec.Singleton;
public class Welletec8Server : SingletonMono<Welletec8Server> {

	private static string saveurl="/apis/userSave/";
	public static string loadpresurl="/apis/userLoadpres/";
	private static string loadurl="/apis/userLoad/";
	private static string delurl="/apis/userDel/";
	/// <summary>
	/// Builds lowercase hex, two digits per byte: a byte of 10 gives "a", padded to "0a", so the 16
	/// hash bytes make 32 characters.
	/// </summary>
	public static string GetMD5(string msg)
	{
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hashedBytes;
		byte[] buffer = System.Text.Encoding.UTF8.GetBytes(msg);
		hashedBytes = md5.ComputeHash(buffer, 0, buffer.Length);
		md5.Clear();
		string result = string.Empty;
		for (int i = 0; i < hashedBytes.Length; i++)
		{
			result += System.Convert.ToString(hashedBytes[i], 16).PadLeft(2, '0');
		}
		result=result.PadLeft(32, '0');
		return result;

	}
	/// <summary>
	/// Encodes the UTF-8 bytes of the message as standard Base64.
	/// </summary>
	public static string Base64Encode(string message)
	{
		var encoding = System.Text.Encoding.GetEncoding("utf-8");
		byte[] bs = encoding.GetBytes(message);
		string base64 = System.Convert.ToBase64String(bs);
		return base64;
	}

	internal void SaveData(string uid, string json, System.Action<string> callback,string url=null)
	{
		if(url==null){
			url=saveurl;
		}
		Debug.Log("welletec8 save data  "+uid+"  "+json);
		WWWForm _wForm = new WWWForm();
		// The JSON travels Base64-encoded in the json field, beside uid and token.
		_wForm.AddField("json", Base64Encode(json));
		_wForm.AddField("uid", uid);
		_wForm.AddField("token", GetMD5(uid+"www.welletec8.example"));
		StartCoroutine(SendSave(url, _wForm,callback));
	}
	internal void LoadData(string uid, System.Action<string, string> callback,string url=null)
	{
		if(url==null){
			url=loadurl;
		}
		Debug.Log("welletec8 load data  "+uid);
		WWWForm _wForm = new WWWForm();
		_wForm.AddField("uid", uid);
		_wForm.AddField("token", GetMD5(uid+"www.welletec8.example"));
		StartCoroutine(SendLoad(url, _wForm,callback));
	}
	internal void DelData(string uid, string key, System.Action<string> callback,string url=null)
	{
		if(url==null){
			url=delurl;
		}
		Debug.Log("welletec8 delete data  "+uid+"  "+key);
		WWWForm _wForm = new WWWForm();
		// The pres field goes only with a non-empty key; otherwise just uid and token are posted.
		if(!string.IsNullOrEmpty(key))
			_wForm.AddField("pres", key);
		_wForm.AddField("uid", uid);
		_wForm.AddField("token", GetMD5(uid+"www.welletec8.example"));
		StartCoroutine(SendDel(url, _wForm,callback));
	}
	IEnumerator SendDel(string url, WWWForm _wForm, System.Action<string> callback)
	{
		WWW postData = new WWW(url, _wForm);
		yield return postData;
		// A transport error reaches the callback as "fail". Any reply body, whatever it says, is
		// passed through unchanged.
		if (postData.error != null)
		{
			callback("fail");
		}
		else
		{
			callback(postData.text);
		}
		// Dispose runs only after the callback has returned.
		postData.Dispose();
	}
	IEnumerator SendSave(string url, WWWForm _wForm, System.Action<string> callback)
	{
		WWW postData = new WWW(url, _wForm);
		yield return postData;
		if (postData.error != null)
		{
			callback("fail");
		}
		else
		{
			callback(postData.text);
		}
		postData.Dispose();
	}
	IEnumerator SendLoad(string url, WWWForm _wForm, System.Action<string,string> callback)
	{
		WWW postData = new WWW(url, _wForm);
		yield return postData;
		// Load reports status and body apart: ("fail", empty) on error, ("success", body)
		// otherwise.
		if (postData.error != null)
		{
			callback("fail",string.Empty);
		}
		else
		{
			callback("success",postData.text);
		}
		postData.Dispose();
	}
}
