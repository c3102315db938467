/*
 * Carries one extra native-ad option: where the ad logo is placed.
 */
namespace AggregationAdsSDK
{
	public class NativeAdExtraOptionInfo
	{
		public NativeAdExtraOptionInfo ()
		{
		}
		public NativeLogoLocation logoLocation {
			set;
			get;
		}
	}
}
