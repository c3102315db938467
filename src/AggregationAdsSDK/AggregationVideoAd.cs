/*
 * Static facade for a video ad service. Every call except SetDefaultLogPrint first makes sure a
 * single persistent receiver object exists. Most calls only log, and IsAvailable always reports
 * false. Results travel back as strings: SetCallback and SetErrorMsgCallback on the receiver
 * forward them to the one stored listener of each kind. A later setter call replaces the earlier
 * listener.
 */
using System;
using UnityEngine;

namespace AggregationAdsSDK {
	public class AggregationVideoAd : MonoBehaviour {
		private static VideoAdListener videoAdListener=null;
		private static VideoAdErrorMsgListener videoAdErrorMsgListener;
		private static AggregationVideoAd _instance = null;
		public delegate void VideoAdListener(string msg,string blockid);
		public delegate void VideoAdErrorMsgListener(string msg);
		public static void InitSDK(string appkey,string[] blockids){
			InitReceiver ();
			Debug.Log ("AggregationVideoAd:InitSDK");
		}

		public static void SetDefaultLogPrint(bool isEnable){
		}

		public static void SetDebug(bool isDebug){
			InitReceiver ();
			Debug.Log ("AggregationVideoAd:SetDebug:"+isDebug);
		}

		public static void SetWriteLogFile(bool isWriteLogFile){
			InitReceiver ();
			Debug.Log ("AggregationVideoAd:SetWriteLogFile:"+isWriteLogFile);
		}
		public static void Show(string blockid){
			InitReceiver ();
			Debug.Log ("AggregationVideoAd:Show");
		}
		//判断当前视频广告是否可以播放
		public static bool IsAvailable(string blockid){
			InitReceiver ();
			Debug.Log ("AggregationVideoAd:IsAvailable");
			return false;
		}
		public static void ValidateIntergration(){
			InitReceiver ();
			Debug.Log ("AggregationVideoAd:ValidateIntergration");
		}
		public static void SetVideoAdListener(VideoAdListener listener){
			InitReceiver ();
			videoAdListener = listener;
		}
		public static void SetVideoAdErrorMsgListener(VideoAdErrorMsgListener listener){
			InitReceiver ();
			videoAdErrorMsgListener = listener;
		}

		public static  void InitReceiver(){
			if(_instance==null){
				GameObject  obj=new GameObject ("AggregationVideoAd");
				DontDestroyOnLoad (obj);
				_instance=obj.AddComponent<AggregationVideoAd>();
			}
		}

		/// <summary>
		/// Expects "msg,blockid", so "closed,b1" calls the listener with ("closed", "b1"). Parts
		/// after a second comma are dropped, and a message with no comma throws on strs[1].
		/// </summary>
		public void SetCallback(string message){
			string[] strs=message.Split (new char[]{ ',' });
			SetCallbackForBlockid (strs [0], strs [1]);
		}
		public void SetErrorMsgCallback(string message){
			if(videoAdErrorMsgListener!=null){
				videoAdErrorMsgListener(message);
			}
		}
		/// <summary>
		/// If no listener has been set, the message is dropped silently.
		/// </summary>
		protected static void SetCallbackForBlockid(string msg,string blockid){
			if(videoAdListener!=null){
				videoAdListener(msg,blockid);
			}
		}
	}
}
