/*
 * Drives the Game scene end to end through Host commands and simulated time. The tests check what
 * is on screen, the logged sound and ad lines, and the controllers' static flags. Every test
 * starts from helpers of the GameTest base class, such as Title, Round, Order, TapOrder and
 * ClearOrder, and advances time only through Engine.Run and Engine.Frame. All timings asserted
 * here are therefore simulated seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : GameTest
{
	[Fact]
	public void RoundStartsAfterInstructionsAreTapped()
	{
		Title();
		Host.Command("start");
		Engine.Run(2.5f);
		// After 2.5 s the instructions are expected at full scale with no order yet, because the
		// round waits for a tap.
		Assert.Equal(1, GameObject.Find("instructions").transform.localScale.x);
		Assert.Empty(Order());
		Host.Command("tap");
		Engine.Run(1);
		Assert.True(Active("READY"));
		Engine.Run(3);
		// By 4 s after the tap GO is gone, the start flag is set and a four-cake order is up.
		// Exactly one of the five customers, all built at x 900, is expected to stand at 360.
		Assert.False(Active("GO"));
		Assert.True(GameController.gameStartFlg);
		Assert.Equal(4, Order().Count);
		Assert.Single(Enumerable.Range(0, 5), i => GameObject.Find("customer" + i).transform.position.x == 360);
		// The exact line AudioSource prints when the game music loops.
		Assert.True(Logged("play BGM1 (loop)"));
	}

	[Fact]
	public void RightCakeScoresAndCombosWrongCakeCrossesAndBlocksForASecond()
	{
		Round();
		var order = Order();
		Host.Command("cake", order[0].ToString());
		// The first five characters of the plate's sprite name are compared: cake3-matcha gives
		// cake3, which works because all eight indexes are single digits.
		Assert.Equal("cake" + order[0], Find<Image>("plate0").sprite.name.Substring(0, 5));
		Assert.Equal("1", Find<Text>("score").text);
		Assert.Equal("1Combo", Find<Text>("combo").text);
		// The lowest cake index not in the current order serves as the wrong cake.
		int wrong = Enumerable.Range(0, 8).First(i => !order.Contains(i));
		Host.Command("cake", wrong.ToString());
		Assert.True(Find<Image>("cross").enabled);
		Assert.True(Find<Image>("mask").enabled);
		Assert.False(Find<Text>("combo").enabled);
		Host.Command("cake", order[1].ToString());
		// The correct cake tapped while the mask is up is expected to score nothing.
		Assert.Equal("1", Find<Text>("score").text);
		Engine.Run(1);
		Assert.False(Find<Image>("mask").enabled);
		Host.Command("cake", order[1].ToString());
		// After one second the mask is gone and the same tap scores, with the combo restarted at
		// 1.
		Assert.Equal("2", Find<Text>("score").text);
		Assert.Equal("1Combo", Find<Text>("combo").text);
	}

	[Fact]
	public void ClearedOrderBringsTheNextWhichGrowsAfter20And40Seconds()
	{
		Round();
		TapOrder();
		Assert.True(Find<Image>("circle").enabled);
		Engine.Run(1.2f);
		Assert.False(Find<Image>("circle").enabled);
		Assert.Equal(4, Order().Count);
		// The order is expected to stay at 4 cakes until about 20 s of play, become 6 after that
		// and 8 after about 40 s.
		Engine.Run(19);
		Assert.Equal(4, Order().Count);
		ClearOrder();
		Assert.Equal(6, Order().Count);
		Engine.Run(17);
		ClearOrder();
		Assert.Equal(8, Order().Count);
	}

	[Fact]
	public void Combo20Adds5SecondsAndEachLater20Adds10()
	{
		Round();
		var bar = Find<Image>("timeBar");
		ClearOrdersUntil(() => Find<Text>("score").text == "16");
		float before = bar.fillAmount;
		TapOrder();
		// Score 16 plus the next four-cake order reaches combo 20. Against a bar that empties in
		// about 50 s, as the 50 s runs below rely on, +5 s is roughly 0.1 of its length and +10 s
		// roughly 0.2.
		Assert.InRange(bar.fillAmount - before, 0.09f, 0.12f);
		Assert.Equal("+5s-en", Find<Image>("plusTime").sprite.name);
		ClearOrdersUntil(() => Find<Text>("score").text == "36");
		before = bar.fillAmount;
		var label = GameObject.Find("plusTime").transform;
		float baseY = label.position.y;
		TapOrder();
		Assert.InRange(bar.fillAmount - before, 0.2f, 0.23f);
		Engine.Run(1);
		// Within a second the +10s label is expected to rise and be half faded, then be back at
		// its start height after another second.
		Assert.True(label.position.y > baseY);
		Assert.InRange(Find<Image>("plusTime").color.a, 0.01f, 0.5f);
		Assert.Equal("+10s-en", Find<Image>("plusTime").sprite.name);
		Engine.Run(1);
		Assert.Equal(baseY, label.position.y);
	}

	[Fact]
	public void FairyStartsTheBonusRoundOfCake2WithEatingThenNormalOrders()
	{
		Round();
		var fairy = GameObject.Find("fairy").transform;
		// The fairy is built at x 800, so the test clears orders until it enters the 720-wide
		// screen, where Host accepts the tap.
		ClearOrdersUntil(() => fairy.position.x < 720);
		Assert.True(Logged("play SE13"));
		Host.Command("fairy");
		Assert.Empty(Order());
		Assert.True(Find<Image>("bonusBack1").enabled);
		Engine.Run(2.7f);
		Assert.False(Active("cakeButton2"));
		Assert.True(Active("bonusCakeButton"));
		Assert.True(Logged("play BGM3 (loop)"));
		// After 2.7 s the bonus is expected to be running: bonus button in place of cake button 2,
		// bonus music, and only cake 2 ordered.
		Assert.All(Order(), cake => Assert.Equal(2, cake));
		var back = GameObject.Find("bonusBack1").transform;
		float x = back.position.x;
		Engine.Frame();
		// The bonus background is expected to hold still over this frame.
		Assert.Equal(x, back.position.x);
		TapOrder();
		Engine.Run(0.3f);
		Assert.True(Find<Animator>("cat").GetBool("mogu"));
		Assert.True(Find<Image>("plate0").enabled);
		// Serving during the bonus is expected to set the cat's mogu flag and show the first plate
		// but not the seventh.
		Assert.False(Find<Image>("plate6").enabled);
		Engine.Run(15);
		ClearOrder();
		Engine.Run(1);
		Assert.True(Active("cakeButton2"));
		Assert.False(Active("bonusCakeButton"));
		// Past the bonus the normal button, the normal music and SE12 are expected back.
		Assert.True(Logged("play BGM1 (loop)\nplay SE12"));
	}

	[Fact]
	public void PauseFreezesTheRoundReturnResumesTitleLeaves()
	{
		Round();
		var bar = Find<Image>("timeBar");
		var bubble = GameObject.Find("bubble0").transform;
		Host.Command("pause");
		Engine.Run(0.5f);
		Assert.True(Active("titleButton") && Active("returnButton"));
		Assert.Equal(0, Find<Animator>("cat").GetFloat("spd"));
		float fill = bar.fillAmount, scale = bubble.localScale.x;
		Engine.Run(5);
		// During the 5 s pause neither the bar nor the bubble may change.
		Assert.Equal(fill, bar.fillAmount);
		Assert.Equal(scale, bubble.localScale.x);
		Host.Command("return");
		Engine.Run(0.5f);
		Assert.Equal(1, Find<Animator>("cat").GetFloat("spd"));
		// Half a second of resumed play should lower the bar by 0.005 to 0.03, about 0.01 for a 50
		// s bar.
		Assert.InRange(bar.fillAmount, fill - 0.03f, fill - 0.005f);
		Host.Command("pause");
		Engine.Run(0.5f);
		Host.Command("title");
		Engine.Run(1);
		Assert.Equal("Title", Engine.sceneName);
	}

	[Fact]
	public void BonusTimerStopsDuringPause()
	{
		Round();
		var fairy = GameObject.Find("fairy").transform;
		ClearOrdersUntil(() => fairy.position.x < 720);
		Host.Command("fairy");
		Engine.Run(3);
		Host.Command("pause");
		// A 20 s pause outlasts the remaining bonus, which the fairy test sees end within about 16
		// s; the bonus button still being up afterwards shows its timer stood still.
		Engine.Run(20);
		Host.Command("return");
		Engine.Run(0.5f);
		ClearOrder();
		Engine.Run(1);
		Assert.True(Active("bonusCakeButton"));
	}

	[Fact]
	public void VideoOfferOnceARunRefillsOnlyOnTheSdksReward()
	{
		Round();
		Engine.Run(50);
		Assert.True(Active("videoOffer"));
		Host.Command("yes");
		Assert.True(Logged("AggregationVideoAd:Show"));
		Engine.Run(5);
		Assert.True(Active("videoOffer"));
		// Stands in for the SDK reporting a granted reward, sent as a message to the SDK's
		// receiver object.
		GameObject.Find("AggregationVideoAd").SendMessage("SetCallback", "AggregationVideoAdCanSendReward,YOUR_MOBGI_VIDEO_BLOCK_ID");
		Engine.Run(0.5f);
		Assert.False(Active("videoOffer"));
		Assert.False(GameController.stopFlg);
		// The reward is expected to refill the bar almost completely and resume play.
		Assert.InRange(Find<Image>("timeBar").fillAmount, 0.97f, 1f);
		Engine.Run(50);
		Assert.False(Active("videoOffer"));
		// No second offer comes, and the run ends in the Result scene.
		Assert.Equal("Result", Engine.sceneName);
	}

	[Fact]
	public void VideoOfferWaitsForAWrongCakeToBeJudgedThenPausesPlay()
	{
		Round();
		var bar = Find<Image>("timeBar");
		while (bar.fillAmount > 0.01f) Engine.Frame();
		Host.Command("cake", Enumerable.Range(0, 8).First(i => !Order().Contains(i)).ToString());
		Engine.Run(0.6f);
		Assert.False(Active("videoOffer"));
		Engine.Run(0.6f);
		// The offer is expected only after the wrong cake's roughly one-second judgement, and it
		// pauses play.
		Assert.True(Active("videoOffer") && GameController.stopFlg);
	}

	[Fact]
	public void RetryRestartsTheGame()
	{
		Round();
		Engine.Run(50);
		Host.Command("retry");
		Engine.Run(1);
		Assert.Equal("Game", Engine.sceneName);
		Assert.False(GameController.gameStartFlg);
	}

	[Fact]
	public void DecliningEndsTheGameKeepsTheScoreAndGoesToResult()
	{
		Round();
		ClearOrder();
		Engine.Run(50);
		Host.Command("no");
		Engine.Run(1);
		Assert.True(Logged("play SE2\nstop BGM1"));
		Assert.True(Logged("play SE3"));
		Engine.Run(2);
		// The END image, built at y 1280, is expected to have moved down to 0.
		Assert.Equal(0, GameObject.Find("END").transform.position.y);
		// The one cleared four-cake order is expected to be kept as the score.
		Assert.Equal(4, CommonItem.nowScore);
		// Passing a string instead of a bool makes a failure report "early" if the Result scene
		// comes too soon.
		Assert.Null(Engine.sceneName == "Result" ? "early" : null);
		Engine.Run(2);
		Assert.Equal("Result", Engine.sceneName);
	}
}
