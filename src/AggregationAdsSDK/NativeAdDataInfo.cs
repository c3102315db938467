/*
 * Mutable record for one loaded native ad: its block id and ad name, display text and rating,
 * local paths of its downloaded icon and main images, and a localized install-button label.
 */
namespace AggregationAdsSDK
{
	public class NativeAdDataInfo
	{
		public NativeAdDataInfo ()
		{
		}
		public string blockid {
			set;
			get;
		}
		public string adName {
			set;
			get;
		}
		// 广告标题
		public string title {
			set;
			get;
		}
		// 广告Icon下载后的本地路径
		public string iconLocalURL {
			set;
			get;
		}
		// 广告主图文大图下载后的本地绝对路径的数组
		public string[] mainfigureLocalImgUrls {
			set;
			get;
		}
		// 广告描述文字
		public string descriptionText {
			set;
			get;
		}
		// 广告评分
		public int rating {
			set;
			get;
		}
		// 下载应用广告所处的语言环境:中文环境下显示‘下载’，英文环境下显示‘INSTALL’
		public string actionLanguageText {
			set;
			get;
		}
	}
}
