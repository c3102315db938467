/*
 * Static facade for a cross-promotion ad service whose calls here have no effect or answer at
 * once. Readiness checks always report true, and GetSizeForTemplate returns a zero vector.
 * InitReceiver is the only method that changes anything: it creates a single persistent receiver
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Ads
{
	public class CrossPromoteAd : MonoBehaviour {
		private static CrossPromoteAd _instance=null;

		public class CrossPromoteAdAndroid{}

		public static void SetTestEnvironment () {}
		public static void InitSDK(string appkey){}

		public static void PreloadCustomWindowAd (string windowBlockid, string listBlockid) 
		{
		}

		public static void SetDefaultLogPrint (bool isEnable) 
		{
		}

		public static bool IsWindowAdReady () 
		{
			return true;
		}
		public static void PresentWindowAd () 
		{
		}

		// 加载广告数据！
		public static void LoadCustomBannerAdData (string blockid)
		{
		}

		public static bool IsCustomAdReady (string blockid) {
			return true;
		}
		/// <summary>
		/// Only blockid comes from the caller. The title and description are the same demo text for
		/// every block, and no icon location is set.
		/// </summary>
		public static CustomAdDataInfo GetCustomAdData (string blockid) {
			return new CustomAdDataInfo {
				title = "demo title",
				descriptionText = "demo desc",
				iconLocalURL = string.Empty,
				iconURL = string.Empty,
				blockid = blockid
			};
		}
		public static void ReportCustomAdClick (string blockid) {}
		public static void ReportCustomAdClose (string blockid,bool useTemplate) {}
		public static Vector2 GetSizeForTemplate (string showTemplate) {
			return new Vector2();
		}
		public static void ShowCustomAd(string blockid,string templateDefine, Vector2 pos, Vector2 size,Dictionary<string,string> extraInfo){}

		public static void ShowCustomAd (string blockid, string templateDefine, int pos, Dictionary<string,string> extraInfo){}

		public static void ReportCustomAdShow (string blockid) {}

		/// <summary>
		/// The null check keeps repeated calls to a single object, and DontDestroyOnLoad keeps that
		/// object alive across scene loads.
		/// </summary>
		public static void InitReceiver(){
			if(_instance==null){
				GameObject  obj=new GameObject ("CrossPromoteAd");
				DontDestroyOnLoad (obj);
				_instance=obj.AddComponent<CrossPromoteAd>();
			}
		}
	}
}
