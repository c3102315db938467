/*
 * Exercises the shared scene parts under a simulated engine clock: the fade manager's full and
 * half fades and scene switching, window open and close scaling, self-fading images, safe-area
 * anchor fitting, the bonus background scroller and screen-based player scaling. Each test builds
 * its objects or loads the title scene, advances time with Engine.Run or Engine.Frame, and then
 * checks alpha, scale, position or the current scene name. SafeAreaBounds.iPhoneXFlg and the
 * bonusBKMove flags are static, so the tests set them before reading them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests : GameTest
{
	[Fact]
	public void FDManagerFadesWithAndWithoutCallbackAndHalfFades()
	{
		Title();
		var fade = Find<CanvasGroup>("fadeImg");
		bool called = false;
		FDManager.sceneFade(() => called = true);
		// Midway through the fade the flag is still set, the callback has not fired yet and alpha
		// sits between its two ends.
		Engine.Run(0.3f);
		Assert.True(FDManager.nowFadeFlg && !called && fade.alpha > 0.1f && fade.alpha < 0.9f);
		Engine.Run(0.3f);
		// The callback fires only once the whole fade has finished and alpha is back at 0.
		Assert.True(called && !FDManager.nowFadeFlg && fade.alpha == 0);
		FDManager.halfFadeIn();
		Engine.Run(0.4f);
		// A half fade stops at 0.7 opacity instead of going fully opaque, and a half fade out
		// returns it to 0.
		Assert.Equal(0.7f, fade.alpha);
		FDManager.halfFadeOut();
		Engine.Run(0.4f);
		Assert.Equal(0, fade.alpha);
		// Without a callback the fade still completes and clears the flag.
		FDManager.sceneFade();
		Engine.Run(0.6f);
		Assert.False(FDManager.nowFadeFlg);
	}

	[Theory]
	[InlineData(FDManager.sceneid.title, "Title")]
	[InlineData(FDManager.sceneid.game, "Game")]
	[InlineData(FDManager.sceneid.instshow, "InstShow")]
	[InlineData(FDManager.sceneid.result, "Result")]
	[InlineData(FDManager.sceneid.rankchk, "RankingChk")]
	[InlineData(FDManager.sceneid.rank, "Ranking")]
	public void NextSceneLoadsTheScenesScene(FDManager.sceneid id, string scene)
	{
		Title();
		FDManager.nextScene(id);
		// The scene switch waits behind the fade, so the title is still loaded at 0.4 s and the
		// target scene is loaded by 0.6 s.
		Engine.Run(0.4f);
		Assert.Equal("Title", Engine.sceneName);
		Engine.Run(0.2f);
		Assert.Equal(scene, Engine.sceneName);
	}

	[Fact]
	public void OpenWinScalesInCloseWinScalesOut()
	{
		var win = new GameObject("win");
		// openWin starts from scale 0 and reaches 1 within 0.5 s, and closeWin shrinks it back to
		// 0 within 0.32 s.
		CommonItem.openWin(win);
		Assert.Equal(0, win.transform.localScale.x);
		Engine.Run(0.5f);
		Assert.Equal(1, win.transform.localScale.y);
		CommonItem.closeWin(win);
		Engine.Run(0.32f);
		Assert.Equal(0, win.transform.localScale.x);
	}

	[Fact]
	public void FadeNoDestroyStaysFadeoutDestroysItsObject()
	{
		var image = new GameObject("stay").AddComponent<Image>();
		image.gameObject.AddComponent<FadeNoDestroy>();
		var sprite = new GameObject("gone").AddComponent<SpriteRenderer>();
		sprite.gameObject.AddComponent<Fadeout>();
		// Both alphas are near 0.5 at 0.5 s, so each fade runs for about one second. FadeNoDestroy
		// keeps its object active, while Fadeout removes its object.
		Engine.Run(0.5f);
		Assert.InRange(image.color.a, 0.4f, 0.6f);
		Assert.InRange(sprite.color.a, 0.4f, 0.6f);
		Engine.Run(0.6f);
		Assert.Equal(0, image.color.a);
		Assert.True(Active("stay"));
		Assert.False(Active("gone"));
	}

	[Theory]
	[InlineData(1125, 2436, true)]
	[InlineData(2436, 1125, true)]
	[InlineData(1080, 2340, false)]
	public void SafeAreaBoundsPullsAnchorsIn(int width, int height, bool iPhoneX)
	{
		// Only the 1125 by 2436 shape sets the flag, in either orientation. The safe area is inset
		// 102 px at top and bottom, so for height 2436 anchorMin.y is 102 / 2436 ≈ 0.0419 and
		// anchorMax.y is about 0.9581. The x anchors stay at full width.
		SafeAreaBounds.iPhoneXFlg = false;
		Screen.width = width;
		Screen.height = height;
		Screen.safeArea = new Rect(0, 102, width, height - 204);
		var rect = new GameObject("panel").AddComponent<RectTransform>();
		rect.gameObject.AddComponent<SafeAreaBounds>();
		Assert.Equal(iPhoneX, SafeAreaBounds.iPhoneXFlg);
		Assert.Equal(102f / height, rect.anchorMin.y, 5);
		Assert.Equal(1 - 102f / height, rect.anchorMax.y, 5);
		Assert.Equal(1, rect.anchorMax.x);
	}

	[Fact]
	public void BonusBackgroundsScrollAndWrapWhileOn()
	{
		var move = new GameObject("bk").AddComponent<bonusBKMove>();
		move.back1 = new GameObject("b1").AddComponent<Image>();
		move.back2 = new GameObject("b2").AddComponent<Image>();
		// The second background starts one width (720) to the right of the first.
		move.back2.transform.localPosition = new Vector3(720, 0);
		// One frame runs before the flag is set, so the component is initialised first.
		Engine.Frame();
		bonusBKMove.moveOnFlg = true;
		Engine.Run(0.1f);
		Assert.True(move.back1.enabled && move.back2.enabled);
		// 0.1 s moves the image by -75, a speed of 750 per second. After 0.96 s back1 reaches -720
		// and wraps to 720, while back2 goes from 720 to 0.
		Assert.Equal(-75, move.back1.transform.localPosition.x);
		Engine.Run(0.86f);
		Assert.Equal(0, move.back2.transform.localPosition.x);
		Assert.Equal(720, move.back1.transform.localPosition.x);
		// moveOffFlg hides both images and halts scrolling, so back1 stays at 720.
		bonusBKMove.moveOffFlg = true;
		Engine.Run(0.1f);
		Assert.False(move.back1.enabled || move.back2.enabled);
		Assert.Equal(720, move.back1.transform.localPosition.x);
	}

	[Fact]
	public void PlayerTakesTheScreensXScale()
	{
		Screen.width = 1080;
		new GameObject("scale").AddComponent<SetScale>();
		var player = new GameObject("player").AddComponent<Player>();
		Engine.Frame();
		// A screen width of 1080 gives a scale of 1.5 on both axes (1080 / 720).
		Assert.Equal(1.5f, player.transform.localScale.x);
		Assert.Equal(1.5f, player.transform.localScale.y);
	}
}
