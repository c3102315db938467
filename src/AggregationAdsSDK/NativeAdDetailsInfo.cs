/*
 * Holds a single flag, isGame, describing a native ad's details.
 */
namespace AggregationAdsSDK
{
	public class NativeAdDetailsInfo
	{
		public NativeAdDetailsInfo ()
		{
		}
		public bool isGame{
			set;
			get;
		}
	}
}
