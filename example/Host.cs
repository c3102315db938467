// The example host: does the engine's part that scene files and the UI event system do in Unity. It builds
// the Title and Game scenes with their fields wired, and hands each typed command to the handler the scene
// binds, then runs a few frames so that callbacks land.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no state of its own: every call finds the controllers afresh, so commands keep working
/// after a scene reload.
/// </summary>
public static class Host
{
	/// <summary>The scene builder the engine calls for SceneManager.LoadScene.</summary>
	public static void Load(string name)
	{
		if (name == "Title") Title();
		else if (name == "Game") Game();
		else Debug.Log("scene " + name + " is not part of this project");
	}

	/// <summary>
	/// Every builder goes through here. Active false makes the object start hidden, and the
	/// position set here is what OnScreen and Show test.
	/// </summary>
	static GameObject Obj(string name, bool active = true, float x = 0, float y = 0)
	{
		var o = new GameObject(name);
		o.SetActive(active);
		o.transform.position = new Vector3(x, y);
		return o;
	}
	static Image Img(string name, string sprite = null, bool active = true, float x = 0, float y = 0)
	{
		var img = Obj(name, active, x, y).AddComponent<Image>();
		// A null name leaves the image without a sprite, so Show prints no bracketed name for it.
		img.sprite = sprite == null ? null : new Sprite { name = sprite };
		return img;
	}
	/// <summary>
	/// Calls make with 0 up to count-1 in order; for example, Many(3, ...) fills indexes 0 to 2
	/// with bubble0 to bubble2.
	/// </summary>
	static T[] Many<T>(int count, Func<int, T> make) { return Enumerable.Range(0, count).Select(make).ToArray(); }
	static GameObject Animated(string name, float x = 0, float y = 0)
	{
		// The sprite takes the object's name, and the Animator holds parameters the tests read,
		// such as mogu and spd.
		var img = Img(name, name, true, x, y);
		img.gameObject.AddComponent<Animator>();
		return img.gameObject;
	}
	static Text Label(string name) { return Obj(name).AddComponent<Text>(); }
	/// <summary>
	/// Each scene calls this first, so each gets its own fade object.
	/// </summary>
	static void Fade() { Obj("fadeImg").AddComponent<CanvasGroup>().gameObject.AddComponent<FDManager>(); }

	public static void Title()
	{
		Fade();
		Obj("Canvas").AddComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);
		var sound = Obj("SoundManager").AddComponent<SoundManager>();
		// Clips are named BGM0 to BGM3 and SE0 to SE13. The tests look for these names in the
		// lines AudioSource prints.
		sound.BGM = Many(4, i => new AudioClip { name = "BGM" + i });
		sound.SE = Many(14, i => new AudioClip { name = "SE" + i });
		var title = Obj("TitleController").AddComponent<TitleController>();
		title.titleImg = Img("titleImg", "title").gameObject;
		title.titleImg.AddComponent<RectTransform>();
		title.newReleaseImg = Img("newReleaseImg", "new", false);
		title.soundTgl = Obj("soundTgl").AddComponent<Toggle>();
		Obj("AdMob").AddComponent<AdMob>();
		Obj("HttpRequestManager").AddComponent<HttpRequestManager>();
	}

	public static void Game()
	{
		Fade();
		Obj("SetScale").AddComponent<SetScale>();
		var back = Obj("bonusBKMove").AddComponent<bonusBKMove>();
		back.back1 = Img("bonusBack1", "bonusBack");
		// The second bonus background starts one 720-wide screen to the right of the first.
		back.back2 = Img("bonusBack2", "bonusBack", true, 720);
		var gc = Obj("GameController").AddComponent<GameController>();
		string[] cakes = { "strawberry", "chocolate", "cheese", "matcha", "montblanc", "roll", "tart", "pudding" };
		// Names run cake0-strawberry to cake7-pudding, so index i carries "cake" + i and the ith
		// entry of cakes.
		gc.cakeSp = Many(8, i => new Sprite { name = "cake" + i + "-" + cakes[i] });
		gc.odaiCakeImg = Many(8, i => Img("order" + i));
		gc.setCakeImg = Many(8, i => Img("plate" + i));
		gc.hukidasi = Many(3, i => Img("bubble" + i, "bubble" + i));
		gc.catObj = Animated("cat");
		gc.catObj.AddComponent<Player>();
		// Customers start at x 900, right of a 720-wide screen, so Show skips them until they are
		// moved in.
		gc.cCatObj = Many(5, i => Animated("customer" + i, 900));
		gc.dammyCatObj = Obj("dummyCustomer", true, 360);
		// At (800, 900) the fairy is off screen too, which keeps the fairy command inert until it
		// moves left of 720.
		gc.youseiObj = Animated("fairy", 800, 900);
		gc.bonusCatImg = Img("bonusCat", "bonusCat", true, 1080).gameObject;
		gc.bonusStrImg = Img("bonusText", "FEVER", true, 1080).gameObject;
		gc.cakeBtn = Many(8, i => Obj("cakeButton" + i).AddComponent<Button>());
		gc.bonusCakeBtn = Obj("bonusCakeButton").AddComponent<Button>();
		gc.btnMaskImg = Img("mask", "mask");
		gc.maruImg = Img("circle", "circle");
		gc.batuImg = Img("cross", "cross");
		// Built without a sprite; a test later expects +5s-en here, one of the timeSpEn sprites.
		gc.plusTimeObj = Img("plusTime", null, true, 360, 900).gameObject;
		gc.timeSpJp = new[] { new Sprite { name = "+5s-zh" }, new Sprite { name = "+10s-zh" } };
		gc.timeSpEn = new[] { new Sprite { name = "+5s-en" }, new Sprite { name = "+10s-en" } };
		// At y 1280 the image is just outside OnScreen's range, which excludes the height itself.
		gc.end = Img("END", "END", true, 0, 1280).gameObject;
		gc.score = Label("score");
		gc.comboTxt = Label("combo");
		gc.movie = Img("videoOffer", "videoOffer", false).gameObject;
		gc.stopWin = Img("pauseWindow", "pauseWindow", false).gameObject;
		gc.titleBtn = Obj("titleButton", false);
		gc.returnBtn = Obj("returnButton", false);
		gc.ready = Img("READY", "READY", false).gameObject;
		gc.ready.AddComponent<FadeNoDestroy>().enabled = false;
		gc.go = Img("GO", "GO", false).gameObject;
		gc.setumei = Img("instructions", "instructions").gameObject;
		gc.bar = Img("timeBar", "timeBar");
	}

	/// <summary>Hands one command to the handler its button or touch is bound to, when that is on screen;
	/// false when unknown or its number is missing or bad.</summary>
	public static bool Command(string command, string arg = null)
	{
		int n = 0;
		float seconds = 0;
		// && binds tighter than ||, so only a bad cake index or an unparsable wait time returns
		// false. For example, "cake 9" parses but fails n < 8, and "wait x" fails to parse; both
		// return before any lookup.
		if (command == "cake" && !(int.TryParse(arg, out n) && n >= 0 && n < 8)
			|| command == "wait" && !float.TryParse(arg, out seconds)) return false;
		var title = (TitleController)UnityEngine.Object.FindObjectOfType(typeof(TitleController));
		var gc = (GameController)UnityEngine.Object.FindObjectOfType(typeof(GameController));
		switch (command)
		{
			// ?. turns title commands into no-ops while the Game scene is loaded.
			case "start": title?.OnStartButtonClicked(); break;
			case "rank": title?.OnRankButtonClicked(); break;
			case "otherapp": title?.OnOtherAppButtonClicked(); break;
			case "tweet": title?.OnTweetButtonClicked(); break;
			case "banner": title?.bannerTap(); break;
			case "sound":
				if (title == null) break;
				// Flips isOn before the handler runs, so OnSoundButtonClicked sees the state the
				// tap produced.
				title.soundTgl.isOn = !title.soundTgl.isOn;
				title.OnSoundButtonClicked();
				break;
			case "tap":
				// Each phase is set before its own frame, so a per-frame reader such as
				// GodTouch.GetPhase sees Began and then Ended. Clearing afterwards keeps later
				// frames touch-free.
				Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
				Engine.Frame();
				Input.touches = new[] { new Touch { phase = TouchPhase.Ended } };
				Engine.Frame();
				Input.touches = new Touch[0];
				break;
			case "cake":
				if (gc == null) break;
				// While a cake button is hidden, the tap goes to the bonus button, which always
				// serves cake 2; during the bonus this is how "cake 2" reaches tapCakeBtn(2).
				if (gc.cakeBtn[n].gameObject.activeSelf) gc.tapCakeBtn(n);
				else if (gc.bonusCakeBtn.gameObject.activeSelf) gc.tapCakeBtn(2);
				break;
			// Only a fairy inside the screen is tappable; it starts at x 800, so the command does
			// nothing until it moves left of 720.
			case "fairy": if (gc != null && OnScreen(gc.youseiObj)) gc.tapYousei(); break;
			case "pause": gc?.stopTap(); break;
			// With no GameController, gc?. yields null, which is not equal to true, so nothing
			// runs.
			case "return": if (gc?.returnBtn.activeSelf == true) gc.tapReturn(); break;
			case "title": if (gc?.titleBtn.activeSelf == true) gc.tapGoTitle(); break;
			case "yes": if (gc?.movie.activeSelf == true) gc.movieyes(); break;
			case "no": if (gc?.movie.activeSelf == true) gc.movieno(); break;
			case "retry": if (gc?.movie.activeSelf == true) gc.moviere(); break;
			// wait runs exactly the given seconds with no extra step, and show prints without
			// advancing time.
			case "wait": Engine.Run(seconds); return true;
			case "show": Show(); return true;
			default: return false;
		}
		// Every handled command ends here and returns true, even when no scene or visible button
		// took it. Only unknown commands and bad numbers give false.
		Engine.Run(0.1f);
		return true;
	}

	static bool OnScreen(GameObject o)
	{
		var p = o.transform.position;
		// The range is half-open: with a 720 by 1280 screen, x 720 or y 1280 counts as off screen,
		// while 0 counts as on.
		return p.x >= 0 && p.x < Screen.width && p.y >= 0 && p.y < Screen.height;
	}

	/// <summary>Prints what is on screen: active objects inside the screen, enabled images with sprite and fill, and texts.</summary>
	public static void Show()
	{
		foreach (var o in Engine.Objects.Where(o => o.activeSelf))
		{
			var img = o.GetComponent<Image>();
			var text = o.GetComponent<Text>();
			// Skips disabled or fully transparent images, disabled texts, objects scaled to zero
			// width and anything off screen.
			if (img != null && (!img.enabled || img.color.a == 0) || text != null && !text.enabled || o.transform.localScale.x == 0 || !OnScreen(o)) continue;
			// Example line: timeBar [timeBar] fill 0.75. Fill shows with two decimals only below
			// 1, and text appears in quotes.
			Console.WriteLine(o.name + (img?.sprite != null ? " [" + img.sprite.name + "]" : "")
				+ (img != null && img.fillAmount < 1 ? " fill " + img.fillAmount.ToString("0.00") : "")
				+ (text != null ? " \"" + text.text + "\"" : ""));
		}
	}
}
