/*
 * Drives the title scene through host commands and canned server answers. Tests preload
 * Server.Answers and PlayerPrefs keys such as APPCNT, POLICYOK and SOUND_FLG, then load the scene,
 * send commands like start, rank, otherapp, tweet, sound and banner, and check the scene name,
 * logged engine calls, stored prefs and badge visibility. Engine.Run gives fades and delayed URL
 * opens time to finish.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
	[Fact]
	public void TitleOpensWithFadeSoundBgmShiftAndNewsCheck()
	{
		// With no stored count, the leading number of the answer is saved to APPCNT and no badge
		// shows. The text after the comma does not stop the parse.
		Server.Answers["/getNewRelease.php"] = (200, "3,x");
		SceneManager.LoadScene("Title");
		Engine.Frame();
		// With the canvas at 720 by 1080, the title image settles at y = 150.
		Find<RectTransform>("Canvas").sizeDelta = new Vector2(720, 1080);
		Engine.Run(1);
		Assert.Equal(0, Find<CanvasGroup>("fadeImg").alpha);
		Assert.False(Find<Toggle>("soundTgl").isOn);
		Assert.True(Logged("play BGM0 (loop)"));
		Assert.Equal(150, GameObject.Find("titleImg").transform.localPosition.y);
		// The release check sends os=1 and aid=45 as query fields.
		Assert.Contains(Server.Requests, r => r.StartsWith("GET /getNewRelease.php?os=1&aid=45"));
		Assert.Equal(3, PlayerPrefs.GetInt("APPCNT"));
		Assert.False(Active("newReleaseImg"));
	}

	[Theory]
	[InlineData(200, "5", true)]
	[InlineData(200, "3", false)]
	[InlineData(200, "error", false)]
	[InlineData(200, "", false)]
	[InlineData(500, "9", false)]
	public void NewsBadgeOnlyForALargerCountThanStored(int status, string answer, bool badge)
	{
		// With 3 stored, only a larger parsed count (5) shows the badge. An equal count, a
		// non-number, an empty body or HTTP 500 leave it hidden, and checking never overwrites
		// APPCNT.
		PlayerPrefs.SetInt("APPCNT", 3);
		Server.Answers["/getNewRelease.php"] = (status, answer);
		Title();
		Assert.Equal(badge, Active("newReleaseImg"));
		Assert.Equal(3, PlayerPrefs.GetInt("APPCNT"));
	}

	[Fact]
	public void StartFadesToGameButNotDuringAFade()
	{
		SceneManager.LoadScene("Title");
		Engine.Frame();
		Engine.Frame();
		// This start arrives while the opening fade is still running and is ignored. The later
		// start plays SE0 and moves to Game.
		Host.Command("start");
		Engine.Run(1);
		Assert.Equal("Title", Engine.sceneName);
		Host.Command("start");
		Assert.True(Logged("play SE0"));
		Engine.Run(1);
		Assert.Equal("Game", Engine.sceneName);
	}

	[Fact]
	public void RankingGoesThroughPolicyCheckUntilConsent()
	{
		Title();
		// Without POLICYOK, ranking first routes through RankingChk. With POLICYOK set to 1 it
		// goes straight to Ranking.
		Host.Command("rank");
		Engine.Run(1);
		Assert.Equal("RankingChk", Engine.sceneName);
		PlayerPrefs.SetInt("POLICYOK", 1);
		Title();
		Host.Command("rank");
		Engine.Run(1);
		Assert.Equal("Ranking", Engine.sceneName);
	}

	[Fact]
	public void OtherAppsHidesBadgeStoresCountAndOpensStoreLater()
	{
		PlayerPrefs.SetInt("APPCNT", 1);
		Server.Answers["/getNewRelease.php"] = (200, "4");
		Title();
		Assert.True(Active("newReleaseImg"));
		// Tapping other apps hides the badge at once and saves the server count (4). The store URL
		// opens only after a delay of up to 0.4 s.
		Host.Command("otherapp");
		Assert.False(Active("newReleaseImg"));
		Assert.Equal(4, PlayerPrefs.GetInt("APPCNT"));
		Assert.False(Logged("OpenURL"));
		Engine.Run(0.4f);
		Assert.True(Logged("OpenURL http://www.publisher.example/library/all/tag/publisher/"));
	}

	[Theory]
	[InlineData(SystemLanguage.ChineseSimplified, "twitter0.png")]
	[InlineData(SystemLanguage.Japanese, "twitter1.png")]
	public void TweetSharesTheLanguagesImage(SystemLanguage language, string image)
	{
		// Simplified Chinese selects twitter0.png and Japanese twitter1.png. The share call
		// carries the image file's bytes as Base64.
		Application.systemLanguage = language;
		Title();
		Host.Command("tweet");
		string png = System.Convert.ToBase64String(System.IO.File.ReadAllBytes(Application.streamingAssetsPath + "/" + image));
		Assert.True(Logged("activity doShare(#猫咪蛋糕店#真有意思, https://www.welletec8.example/library/game/com.pujiadev.nekocake/, " + png + ")"));
		// After sharing, start still reaches Game, so the share leaves no lock behind.
		Host.Command("start");
		Engine.Run(1);
		Assert.Equal("Game", Engine.sceneName);
	}

	[Fact]
	public void SoundToggleFollowsTheStoredFlagAndStopsOrRestartsBgm()
	{
		// A stored SOUND_FLG of 0 turns the toggle on and plays nothing, while the default leaves
		// it off with BGM playing. Each press flips the stored flag and stops or restarts BGM0.
		PlayerPrefs.SetInt("SOUND_FLG", 0);
		Title();
		var bgm = GameObject.Find("SoundManager").GetComponent<AudioSource>();
		Assert.True(Find<Toggle>("soundTgl").isOn);
		Assert.False(bgm.isPlaying || Logged("play"));
		Host.Command("sound");
		Assert.Equal(1, PlayerPrefs.GetInt("SOUND_FLG"));
		Assert.True(bgm.isPlaying && bgm.clip.name == "BGM0" && Logged("play SE0"));
		Host.Command("sound");
		Assert.False(bgm.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("SOUND_FLG"));
	}

	[Fact]
	public void BannerOpensTheAppUrlTheBannerRequestAnswered()
	{
		// Only the part of the answer before the comma is used as the URL to open.
		Server.Answers["/getBannerURL.php"] = (200, "http://apps.example/cat,1");
		Title();
		Assert.Contains(Server.Requests, r => r.StartsWith("GET /getBannerURL.php?os=1&aid=45"));
		Host.Command("banner");
		Engine.Run(0.4f);
		Assert.True(Logged("OpenURL http://apps.example/cat\n"));
	}

	[Fact]
	public void AdMobPreparesBannerAndRewardedVideo()
	{
		Title();
		Assert.True(Active("CrossPromoteAd"));
		string got = null;
		// The video ad callback receives the message part of a receiver callback, without the
		// block id after the comma.
		Welletec8ADS.Instance.ReadyVideoAdShow(true, msg => got = msg);
		GameObject.Find("AggregationVideoAd").SendMessage("SetCallback", "PlayVideoAdError,YOUR_MOBGI_VIDEO_BLOCK_ID");
		Assert.Equal("PlayVideoAdError", got);
	}
}
