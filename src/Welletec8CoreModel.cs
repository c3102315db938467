/*
 * Holds app-wide configuration for analytics, ads and sharing, loaded once as JSON from the
 * Android activity. It also wraps other calls to that activity: user id, first-run privacy notice
 * and sharing. These calls go into Java through the current Unity player activity, so they depend
 * on that activity exposing the named methods. Welletec8All fixes the startup order: privacy
 * notice first, then review prompt, then promotional ads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Welletec.Singleton;
using Ads;

[Serializable]
public class Welletec8CoreModel{
	public Welletec8CoreModel(){
		this.tapdbid="YOUR_TAPDB_APP_ID";
		this.subchannel="welletec8";
		this.pack="com.pujiadev.nekocake";
		this.mobgikey="YOUR_MOBGI_APP_KEY";
		this.mobgimov="YOUR_MOBGI_VIDEO_BLOCK_ID";
		this.mobgiint="YOUR_MOBGI_INTERSTITIAL_BLOCK_ID";
		this.mobgibanner="YOUR_MOBGI_BANNER_BLOCK_ID";
		this.prurl="https://www.welletec8.example/ads/?p=ios&b="+this.pack;
		this.appleid="YOUR_APPLE_APP_ID";
	}
	public string tapdbid;
	public string aliid;
	public string subchannel;
	public string pack;
	public string mobgikey;
	public string mobgimov;
	public string mobgiint;
	public string mobgibanner;
	public string prurl;
	public string appleid;
	protected static Welletec8CoreModel mData = null;
	private static System.Object mLock=new System.Object ();
	/// <summary>
	/// Lazy and locked: the first access asks the activity for a JSON string and parses it with
	/// JsonUtility into the public fields. Later accesses reuse that object.
	/// </summary>
	public static Welletec8CoreModel data{ get {
			lock (mLock) {
				if(mData==null){
					AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject activityContext = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
					string welletec8Info = activityContext.Call<string>("getWelletec8Info");
					Debug.Log("welletec8 oninit "+welletec8Info);
					mData=JsonUtility.FromJson<Welletec8CoreModel>(welletec8Info);
				}
				return mData;
			}
		} }

	public static bool isChinese(){
		if (Application.systemLanguage==SystemLanguage.Chinese||Application.systemLanguage==SystemLanguage.ChineseTraditional||Application.systemLanguage==SystemLanguage.ChineseSimplified)
		{  
			return true;   
		}
		return false;
	}
	/// <summary>
	/// Coroutine form: waits for the image at the texture URL to download, then shares it through
	/// the Texture2D overload.
	/// </summary>
	public static System.Collections.IEnumerator ShareApplication(string text, string url = null,string texture=null)
	{
		WWW www=new WWW(texture);
		yield return www;
		ShareApplication(text,url,www.texture);
	}
	public static string getUserId(){
		// An id saved earlier in PlayerPrefs wins. Otherwise the activity supplies one, and if
		// that is blank, a random GUID is passed through Welletec8Server.GetMD5. The result is
		// saved, so later calls return it unchanged.
		string uid=PlayerPrefs.GetString("welletec8id",null);
		if(uid!=null&&uid.Trim()!=string.Empty)
			return uid;
		uid="Editor";
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activityContext = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
		uid = activityContext.Call<String>("getUID");

		if(uid==null||uid.Trim()==string.Empty){
			uid=System.Guid.NewGuid().ToString("N");
			uid=Welletec8Server.GetMD5(uid);
		}
		PlayerPrefs.SetString("welletec8id",uid);
		return (uid);
	}
	public static void Welletec8All(){
		Boolean showPrivacy=ShowPrivacy();
		// Because ShowReview always returns false, DoPRADS runs on every call except the first-run
		// call that shows the privacy notice.
		if(showPrivacy ==false){
			Boolean showReview=ShowReview();
			if(showReview==false){
				Welletec8ADS.Instance.DoPRADS();
			}
		}
	}

	public static void ShareApplication(string text, string url = null,Texture2D texture=null)
	{
		string imgPath =string.Empty;
		if(texture!=null){
			// The PNG bytes are sent to Java as a Base64 string, not as a file path.
			var bytes = texture.EncodeToPNG();
			imgPath = System.Convert.ToBase64String(bytes);
		}
		if(url==null){
			url="https://www.welletec8.example/library/game/"+data.pack+"/";
		}
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activityContext = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
		activityContext.Call("doShare",text,url,imgPath);
	}
	public static Boolean ShowPrivacy(){
		if(!PlayerPrefs.HasKey("welletec8first")){
			AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activityContext = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
			activityContext.Call("showPrivacy");
			PlayerPrefs.SetInt("welletec8first",1);
			return true;
		}
		return false;
	}
	public static bool ShowReview(int type=1,bool show=false){
		return false;
	}
	public static void ClearReview()
	{
	}
}
