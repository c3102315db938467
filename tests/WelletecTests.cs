/*
 * Checks the Welletec8 helper layer: core model data, language detection, sharing and first-launch
 * privacy, user id creation, the server's hashing helpers and form posts, both singleton bases,
 * and the ad SDK message receivers. Posts go to the test Server, whose recorded request lines show
 * each form's fields plus the uid and token.
 */
using AggregationAdsSDK;
using Ads;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WelletecTests : GameTest
{
	[Fact]
	public void CoreModelDataLanguageShareAndFirstLaunchPrivacy()
	{
		Assert.Equal("com.pujiadev.nekocake", Welletec8CoreModel.data.pack);
		Assert.False(Welletec8CoreModel.isChinese());
		Application.systemLanguage = SystemLanguage.ChineseTraditional;
		Assert.True(Welletec8CoreModel.isChinese());
		Welletec8CoreModel.ShareApplication("hi", "http://u.example/", (Texture2D)null);
		Assert.True(Logged("activity doShare(hi, http://u.example/, )"));
		// The first call shows the privacy prompt and withholds CrossPromoteAd. After the log is
		// cleared, a second call skips the prompt and shows the ad, so the first-launch state is
		// kept.
		Welletec8CoreModel.Welletec8All();
		Assert.True(Logged("activity showPrivacy()"));
		Assert.False(Active("CrossPromoteAd"));
		log.GetStringBuilder().Clear();
		Welletec8CoreModel.Welletec8All();
		Assert.False(Logged("showPrivacy"));
		Assert.True(Active("CrossPromoteAd"));
	}

	[Fact]
	public void GetUserIdKeepsAStoredIdElseMakesAnMd5OfANewGuid()
	{
		// With no stored id, a 32-character lowercase hex id is made, saved under welletec8id and
		// returned again on later calls. An already stored value is returned unchanged.
		string id = Welletec8CoreModel.getUserId();
		Assert.Matches("^[0-9a-f]{32}$", id);
		Assert.Equal(id, PlayerPrefs.GetString("welletec8id"));
		Assert.Equal(id, Welletec8CoreModel.getUserId());
		PlayerPrefs.SetString("welletec8id", "stored");
		Assert.Equal("stored", Welletec8CoreModel.getUserId());
	}

	[Fact]
	public void ServerPostsItsFormsAndHandsOnTheAnswerOrFail()
	{
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Welletec8Server.GetMD5("abc"));
		Assert.Equal("54yr", Welletec8Server.Base64Encode("猫"));
		// The token is the MD5 of the user id followed by a fixed host name.
		string token = "token=" + Welletec8Server.GetMD5("u1www.welletec8.example");
		Server.Answers["/save"] = (200, "saved");
		Server.Answers["/load"] = (200, "{\"a\":1}");
		Server.Answers["/del"] = (500, "no");
		string saved = null, loaded = null, deleted = null;
		Welletec8Server.Instance.SaveData("u1", "{}", r => saved = r, Server.Url + "/save");
		Welletec8Server.Instance.LoadData("u1", (r, t) => loaded = r + " " + t, Server.Url + "/load");
		Welletec8Server.Instance.DelData("u1", "k", r => deleted = r, Server.Url + "/del");
		// All three posts finish within one frame. Load reports "success" plus the body, and a 500
		// from delete reports "fail".
		Engine.Frame();
		Assert.Equal("saved", saved);
		Assert.Equal("success {\"a\":1}", loaded);
		Assert.Equal("fail", deleted);
		Assert.Contains("POST /save json=e30%3D&uid=u1&" + token, Server.Requests);
		Assert.Contains("POST /load uid=u1&" + token, Server.Requests);
		Assert.Contains("POST /del pres=k&uid=u1&" + token, Server.Requests);
		Server.Answers["/load"] = (404, "");
		// A 404 on load yields "fail" with empty text.
		Welletec8Server.Instance.LoadData("u1", (r, t) => loaded = r + " " + t, Server.Url + "/load");
		Engine.Frame();
		Assert.Equal("fail ", loaded);
	}

	class Counter : Welletec.Singleton.Singleton<Counter>
	{
		public int inits;
		private Counter() { }
		/// <summary>
		/// Counts how often the singleton base initialises this instance; the private constructor
		/// leaves creation to that base.
		/// </summary>
		public override void OnSingletonInit() { inits++; }
	}

	[Fact]
	public void SingletonsMakeOneInstanceAndFindTheScenesOwn()
	{
		Assert.Same(Counter.Instance, Counter.Instance);
		Assert.Equal(1, Counter.Instance.inits);
		// A Welletec8Server already in the scene becomes the Instance. Once it is destroyed,
		// Instance creates "[Singleton] Welletec8Server", which survives loading another scene.
		var own = new GameObject("server").AddComponent<Welletec8Server>();
		Assert.Same(own, Welletec8Server.Instance);
		UnityEngine.Object.Destroy(own.gameObject);
		var made = Welletec8Server.Instance;
		Assert.NotSame(own, made);
		SceneManager.LoadScene("Other");
		Engine.Frame();
		Assert.Same(made, Welletec8Server.Instance);
		Assert.True(Active("[Singleton] Welletec8Server"));
	}

	[Fact]
	public void AdSdkReceiversReachTheirListeners()
	{
		string got = null, error = null;
		AggregationVideoAd.SetVideoAdListener((msg, block) => got = msg + "|" + block);
		AggregationVideoAd.SetVideoAdErrorMsgListener(msg => error = msg);
		var receiver = GameObject.Find("AggregationVideoAd");
		// SetCallback splits its argument at the comma into message and block id for the video
		// listener. SetErrorMsgCallback passes its whole text to the error listener.
		receiver.SendMessage("SetCallback", "AggregationVideoAdCannotSendReward,b1");
		receiver.SendMessage("SetErrorMsgCallback", "no fill");
		Assert.Equal("AggregationVideoAdCannotSendReward|b1", got);
		Assert.Equal("no fill", error);
		Assert.False(AggregationVideoAd.IsAvailable("b1"));
		Assert.True(CrossPromoteAd.IsWindowAdReady() && CrossPromoteAd.IsCustomAdReady("b2"));
		Assert.Equal("b2", CrossPromoteAd.GetCustomAdData("b2").blockid);
	}
}
