/*
 * Mutable data holder for one custom ad, as filled by CrossPromoteAd.GetCustomAdData for the
 * requested block id.
 */
namespace Ads
{
	public class CustomAdDataInfo {
		public CustomAdDataInfo(){}
		// 广告标题
		public string title {
			get;
			set;
		}
		// 图片类型广告对应的图片链接地址
		public string iconURL {
			get;
			set;
		}
		// 图片类型广告对应图片下载到本地的路径
		public string iconLocalURL {
			get;
			set;
		}
		// 广告描述
		public string descriptionText {
			get;
			set;
		}
		//广告位Id
		public string blockid {
			get;
			set;
		}
	}
}
