/*
 * Runs the title scene. Start fades in, sets the sound toggle from SoundManager, plays BGM, raises
 * the title image on short canvases and starts the new-release check. Every button handler shares
 * noTapFlg as a lock: it returns while the flag is set or a fade runs, sets the flag, and clears
 * it once its action ends, directly or from a delayed callback or coroutine. The new-release
 * coroutine fills newAppCnt and newAppFlg, and the other-apps button consumes them to hide the
 * badge.
 */
using UnityEngine;
using System.Collections;

public class TitleController : MonoBehaviour {

	Camera _mainCamera;

	public UnityEngine.UI.Toggle soundTgl;

	public GameObject titleImg;

	//新
	public UnityEngine.UI.Image newReleaseImg;
	private bool newAppFlg = false;
	private int newAppCnt = 0;

	/// <summary>
	/// The flag starts true, so taps that arrive before Start ends are ignored.
	/// </summary>
	private bool noTapFlg = true;

	//本番用
	private string os_id = "1";

	public void Start()
	{

		FDManager.sceneFade();

		//スタート直書きを誤魔化すためトグル使用してます
		if (SoundManager.soundOnFlg == 1)
		{
			// The toggle is inverted: a soundOnFlg of 1 leaves isOn false.
			soundTgl.isOn = false;
		}
		else
		{
			soundTgl.isOn = true;
		}
		SoundManager.Instance.PlayBGM(0);

		//ここ以下はタイトル装飾位置調整
		float dispHeight = GameObject.Find("Canvas").GetComponent<RectTransform>().sizeDelta.y;

		if (dispHeight <= Common.Define.BANNER_DISPSIZE_TITLE)
		{
			Vector3 ns = titleImg.transform.localPosition;
			ns.y += 150;

			titleImg.GetComponent<RectTransform>().localPosition = ns;
		}

		//新着情報
		StartCoroutine(HttpGetNewRelease(Common.Define.DB_NEWRELEASE + "?os=" + os_id + "&aid=" + Common.Define.APP_ID));

		noTapFlg = false;
	}

	//スタートボタン
	public void OnStartButtonClicked()
	{
		// The scene-change handlers leave noTapFlg set, because the scene is being left.
		if (noTapFlg || FDManager.nowFadeFlg) return;
		noTapFlg = true;

		SoundManager.Instance.PlaySE(Common.Define.SE_BUTTON);

		FDManager.nextScene(FDManager.sceneid.game);
	}

	//ランキングボタン
	public void OnRankButtonClicked()
	{
		if (noTapFlg || FDManager.nowFadeFlg) return;
		noTapFlg = true;

		SoundManager.Instance.PlaySE(Common.Define.SE_BUTTON);

		CommonItem.rankSeniKbn = 0;

		// A missing POLICY_OK reads as 0, so the first ranking visit goes through rankchk.
		int policyFlg = PlayerPrefs.GetInt(Common.Define.POLICY_OK, 0);
		if (policyFlg == 0)
        {
			FDManager.nextScene(FDManager.sceneid.rankchk);
		}
        else
        {
			FDManager.nextScene(FDManager.sceneid.rank);
		}
	}

	//その他アプリボタン
	public void OnOtherAppButtonClicked()
	{
		if (noTapFlg || FDManager.nowFadeFlg) return;
		noTapFlg = true;

		SoundManager.Instance.PlaySE(Common.Define.SE_BUTTON);

		if (newAppFlg)
        {
			newAppFlg = false;
			newReleaseImg.gameObject.SetActive(false);

			// Saving newAppCnt makes the next check's saved count equal, so the badge stays hidden
			// until the server count grows again.
			PlayerPrefs.SetInt(Common.Define.APP_COUNT, newAppCnt);
		}

		// The 0.4 second delay lets the button sound play before the browser opens. afterSE1 then
		// releases the lock.
		Invoke("afterSE1", 0.4f);
	}

	//ツイートボタン
	public void OnTweetButtonClicked()
	{
		if (noTapFlg || FDManager.nowFadeFlg) return;
		noTapFlg = true;

		SoundManager.Instance.PlaySE(Common.Define.SE_BUTTON);

		string imageUrl;
		if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.ChineseSimplified)
		{
			imageUrl = Application.streamingAssetsPath + "/twitter0.png";
		}
		else
		{
			imageUrl = Application.streamingAssetsPath + "/twitter1.png";
		}

		StartCoroutine(Share("#猫咪蛋糕店#真有意思", string.Empty, imageUrl));
	}

	private IEnumerator Share(string text, string url, string streamAssetsImagePath)
	{
		yield return Welletec8CoreModel.ShareApplication(text, null, streamAssetsImagePath);
		noTapFlg = false;
	}

	public void OnSoundButtonClicked()
	{
		if (noTapFlg || FDManager.nowFadeFlg) return;
		noTapFlg = true;


		// When the toggle is off, sound is turned on: the flag is updated and then playback
		// starts. Otherwise BGM stops before the flag is updated.
		if (!soundTgl.isOn)
		{
			SoundManager.Instance.updateSoundFlg();

			SoundManager.Instance.PlayBGM(0);
			SoundManager.Instance.PlaySE(Common.Define.SE_BUTTON);
		}
		else
		{
			SoundManager.Instance.StopBGM();
			SoundManager.Instance.updateSoundFlg();
		}

		noTapFlg = false;
	}

	public void bannerTap()
	{
		if (noTapFlg || FDManager.nowFadeFlg) return;
		noTapFlg = true;

		SoundManager.Instance.PlaySE(Common.Define.SE_BUTTON);
		Invoke("afterSE2", 0.4f);
	}

	//SE終わり後に制御させる
	public void afterSE1()
	{
		Application.OpenURL(Common.Define.STORE_URL);
		noTapFlg = false;
	}

	//SE終わり後に制御させる
	public void afterSE2()
	{
		Application.OpenURL(HttpRequestManager.appURL);
		noTapFlg = false;
	}

	IEnumerator HttpGetNewRelease(string url)
	{

		WWW www = new WWW(url);
		// CheckTimeOut waits at most 10 seconds. After a timeout the request may be unfinished
		// with no error, and then the isDone branch skips parsing.
		yield return StartCoroutine(CheckTimeOut(www, 10f));

		if (www.error != null)
		{
			Debug.Log("新着情報取得失敗");
		}
		else if (www.isDone)
		{

			// The first comma-separated field is the server count. For example, "12" with a saved
			// count of 0 stores 12, and with a saved count of 10 it shows the badge.
			var status_str = www.text.Split(',');

			if (status_str[0] != "error" && status_str[0] != string.Empty)
			{
				int savedAppCnt = PlayerPrefs.GetInt(Common.Define.APP_COUNT, 0);

				// Any first field other than "error" or empty must be an integer, or int.Parse
				// throws and ends the coroutine.
				newAppCnt = int.Parse(status_str[0]);

				// The first successful check only records the count. The badge shows when a later
				// count exceeds it.
				if (savedAppCnt == 0)
                {
					PlayerPrefs.SetInt(Common.Define.APP_COUNT, newAppCnt);
                }
				else if (savedAppCnt < newAppCnt)
				{
					//新着表示
					newReleaseImg.gameObject.SetActive(true);
					newAppFlg = true;
				}
			}
		}
	}

	//HTTPリクエスト介してるのでタイムアウト処理必要
	private IEnumerator CheckTimeOut(WWW www, float timeout)
	{
		float requestTime = Time.time;

		while (!www.isDone)
		{
			// The elapsed time uses Time.time, so it follows the game time scale.
			if (Time.time - requestTime < timeout) yield return null;
			else
			{
				Debug.Log("TimeOut");    //タイムアウト
				break;
			}
		}

		yield return null;
	}

}
