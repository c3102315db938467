/*
 * Shared identifiers for the ad SDK. An enum numbers the four logo corners, and static classes
 * hold string constants for rewarded video results, interstitial show and dismiss events, and log
 * levels. Each string constant's value is the same as its field name.
 */
using UnityEngine;

namespace AggregationAdsSDK
{
	//ロゴ表示位置の設定
	public enum NativeLogoLocation
	{
		/// <summary>
		/// Numbering starts at 1, so default(NativeLogoLocation), which is 0, matches none of the
		/// four corners.
		/// </summary>
		NativeLogoTopLeft = 1,
		NativeLogoTopRight = 2,
		NativeLogoBottomLeft = 3,
		NativeLogoBottomRight = 4

	}

    /// <summary>
    /// 激励動画広告のコールバック
    /// </summary>
    public static class AggregationVideoAdCallback
    {
        /// <summary>
        /// A play error and two reward outcomes are separate strings. A handler comparing against
        /// these must check each name exactly.
        /// </summary>
        public const string PlayVideoAdError = "PlayVideoAdError";
        public const string AggregationVideoAdCanSendReward = "AggregationVideoAdCanSendReward";
        public const string AggregationVideoAdCannotSendReward = "AggregationVideoAdCannotSendReward";
    }

    /// <summary>
    /// インタースティシャル広告のコールバック
    /// </summary>
    public static class AggregationInterstitialAdCallback
    {
        /// <summary>
        /// 広告画面非表示
        /// </summary>
        public const string AggregationInterstitialDismissScreen = "AggregationInterstitialDismissScreen";

        /// <summary>
        /// 広告画面表示
        /// </summary>
        public const string AggregationInterstitialPresentScreen = "AggregationInterstitialPresentScreen";
    }

    /// <summary>
    /// ログレベル
    /// </summary>
    public static class AggregationInterstitialAdLogLevel
    {
        /// <summary>
        /// 情報ログ
        /// </summary>
        public const string LOG_INFO = "LOG_INFO";

        /// <summary>
        /// デバッグログ
        /// </summary>
        public const string LOG_DEBUG = "LOG_DEBUG";

        /// <summary>
        /// エラー
        /// </summary>
        public const string LOG_ERROR = "LOG_ERROR";
    }
}
