/*
 * Wraps the ad SDK calls the game uses: a bottom banner, a rewarded video and a cross-promotion
 * window, all keyed by ids in the core model's data. Video results reach OnVideoAd only after
 * ReadyVideoAdReady has set the listener. OnVideoAd passes the raw message to the callback stored
 * by the latest ReadyVideoAdShow.
 */
using AggregationAdsSDK;
using Ads;
using Welletec.Singleton;

//広告管理
public class Welletec8ADS : SingletonMono<Welletec8ADS>
{
	//リワード付与可のメッセージ
	public const string VideoAdCanSendReward = AggregationVideoAdCallback.AggregationVideoAdCanSendReward;

	private System.Action<string> videoCallback;

	public void BannerReady()
	{
		string blockid = Welletec8CoreModel.data.mobgibanner;
		CrossPromoteAd.InitReceiver();
		CrossPromoteAd.InitSDK(Welletec8CoreModel.data.mobgikey);
		CrossPromoteAd.LoadCustomBannerAdData(blockid);
		// The banner is shown only if the SDK reports it ready right after the load call;
		// otherwise nothing is shown.
		if (CrossPromoteAd.IsCustomAdReady(blockid))
		{
			CrossPromoteAd.ShowCustomAd(blockid, CrossPromoteAdBannerTemplate.Template1, TemplateAdPosition.BOTTOM_CENTER, null);
		}
	}

	public void ReadyVideoAdReady()
	{
		AggregationVideoAd.InitSDK(Welletec8CoreModel.data.mobgikey, new string[] { Welletec8CoreModel.data.mobgimov });
		AggregationVideoAd.SetVideoAdListener(OnVideoAd);
	}

	public void ReadyVideoAdShow(bool isReward, System.Action<string> callback)
	{
		// A later show replaces this callback, so only the newest caller hears results.
		videoCallback = callback;
		AggregationVideoAd.Show(Welletec8CoreModel.data.mobgimov);
	}

	//SDKからの結果をそのまま渡す
	private void OnVideoAd(string msg, string blockid)
	{
		// With no show yet, results are dropped.
		if (videoCallback != null) videoCallback(msg);
	}

	//相互宣伝広告
	public void DoPRADS()
	{
		CrossPromoteAd.InitReceiver();
		CrossPromoteAd.PreloadCustomWindowAd(Welletec8CoreModel.data.mobgiint, Welletec8CoreModel.data.mobgiint);
		if (CrossPromoteAd.IsWindowAdReady())
		{
			CrossPromoteAd.PresentWindowAd();
		}
	}
}
