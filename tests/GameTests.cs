using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : GameTest
{
	[Fact]
	public void G1_RoundStartsAfterInstructionsAreTapped()
	{
		Title();
		Host.Command("start");
		Engine.Run(2.5f);
		Assert.Equal(1, GameObject.Find("instructions").transform.localScale.x);
		Assert.Empty(Order());
		Host.Command("tap");
		Engine.Run(1);
		Assert.True(Active("READY"));
		Engine.Run(3);
		Assert.False(Active("GO"));
		Assert.True(GameController.gameStartFlg);
		Assert.Equal(4, Order().Count);
		Assert.Single(Enumerable.Range(0, 5), i => GameObject.Find("customer" + i).transform.position.x == 360);
		Assert.True(Logged("play BGM1 (loop)"));
	}

	[Fact]
	public void G2_RightCakeScoresAndCombosWrongCakeCrossesAndBlocksForASecond()
	{
		Round();
		var order = Order();
		Host.Command("cake", order[0].ToString());
		Assert.Equal("cake" + order[0], Find<Image>("plate0").sprite.name.Substring(0, 5));
		Assert.Equal("1", Find<Text>("score").text);
		Assert.Equal("1Combo", Find<Text>("combo").text);
		int wrong = Enumerable.Range(0, 8).First(i => !order.Contains(i));
		Host.Command("cake", wrong.ToString());
		Assert.True(Find<Image>("cross").enabled);
		Assert.True(Find<Image>("mask").enabled);
		Assert.False(Find<Text>("combo").enabled);
		Host.Command("cake", order[1].ToString());
		Assert.Equal("1", Find<Text>("score").text);
		Engine.Run(1);
		Assert.False(Find<Image>("mask").enabled);
		Host.Command("cake", order[1].ToString());
		Assert.Equal("2", Find<Text>("score").text);
		Assert.Equal("1Combo", Find<Text>("combo").text);
	}

	[Fact]
	public void G3_ClearedOrderBringsTheNextWhichGrowsAfter20And40Seconds()
	{
		Round();
		TapOrder();
		Assert.True(Find<Image>("circle").enabled);
		Engine.Run(1.2f);
		Assert.False(Find<Image>("circle").enabled);
		Assert.Equal(4, Order().Count);
		Engine.Run(19);
		Assert.Equal(4, Order().Count);
		ClearOrder();
		Assert.Equal(6, Order().Count);
		Engine.Run(17);
		ClearOrder();
		Assert.Equal(8, Order().Count);
	}

	[Fact]
	public void G4_Combo20Adds5SecondsAndEachLater20Adds10()
	{
		Round();
		var bar = Find<Image>("timeBar");
		while (Find<Text>("score").text != "16") ClearOrder();
		float before = bar.fillAmount;
		TapOrder();
		Assert.InRange(bar.fillAmount - before, 0.09f, 0.12f);
		Assert.Equal("+5s-en", Find<Image>("plusTime").sprite.name);
		while (Find<Text>("score").text != "36") ClearOrder();
		before = bar.fillAmount;
		var label = GameObject.Find("plusTime").transform;
		float baseY = label.position.y;
		TapOrder();
		Assert.InRange(bar.fillAmount - before, 0.2f, 0.23f);
		Engine.Run(1);
		Assert.True(label.position.y > baseY);
		Assert.InRange(Find<Image>("plusTime").color.a, 0.01f, 0.5f);
		Assert.Equal("+10s-en", Find<Image>("plusTime").sprite.name);
		Engine.Run(1);
		Assert.Equal(baseY, label.position.y);
	}
}
