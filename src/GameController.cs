/*
 * Runs one timed round of a cake-ordering game. After the instructions close, a ready/go sequence
 * starts the clock, and makeOdai posts an order of cakes carried in by a randomly chosen cat.
 * tapCakeBtn and afterCakeSet judge each tap, and a cleared order loops through afterOdaiClear
 * back to makeOdai. Update drains the timer bar using Time.time minus startTime, stopTime and
 * plusTime, and it advances the level. Most steps chain through iTween oncomplete names and Invoke
 * strings, so those strings must keep matching the method names. noTapFlg, nowTapFlg, stopFlg and
 * noLoopFlg gate input and the update loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Welletec.Singleton;

public class GameController : MonoBehaviour {
	
	public GameObject setumei;
	public GameObject ready;
	public GameObject go;
	
	public GameObject stopWin;
	public GameObject titleBtn;
	public GameObject returnBtn;
	
	/// <summary>
	/// Set once when the ending sequence starts; after that Update does nothing and the menu and
	/// video buttons refuse.
	/// </summary>
	private bool noLoopFlg;
	/// <summary>
	/// True while a window, transition or order change is running; Update returns early while it is
	/// set, so the bar freezes too.
	/// </summary>
	private bool noTapFlg;
	
	/// <summary>
	/// Static, so it keeps its value across scene loads unless Start resets it; true while the
	/// pause window is up.
	/// </summary>
	public static bool stopFlg;
	public static bool gameStartFlg;
	private bool gameEndFlg;
	
	/// <summary>
	/// bonusEndFlg is raised by Update once BONUS_TIME has passed, but the bonus only ends in
	/// afterOdaiClear, so the order in progress is finished first.
	/// </summary>
	private bool bonusFlg;
	private bool bonusEndFlg;
	
	/// <summary>
	/// True from a cake tap until its result is settled; it blocks further taps, pausing and the
	/// fairy.
	/// </summary>
	private bool nowTapFlg;
	
	private float startTime;
	private float bonusStartTime;
	/// <summary>
	/// Seconds granted by combos or the video reward; subtracting them from elapsed time raises the
	/// bar.
	/// </summary>
	private float plusTime;
	/// <summary>
	/// Total paused seconds plus 2.5 s for each bonus intro; bonusStopTime counts only pauses taken
	/// during a bonus.
	/// </summary>
	private float stopTime;
	private float bonusStopTime;
	private float stopStartTime;
	
	public Image bar;
	
	/// <summary>
	/// Levels 1, 2 and 3 use 4, 6 and 8 cakes per order and show speech bubble hukidasi[level - 1].
	/// </summary>
	private int level = 1;
	
	private int odaiCnt = 4;
	/// <summary>
	/// Raised by Update at 20 s and 40 s of play but consumed only by makeOdai, so the level
	/// changes between orders, never mid-order.
	/// </summary>
	private bool odaiCntChgFlg;
	
	/// <summary>
	/// Cake kinds still missing from the current order; a correct tap removes one matching entry.
	/// </summary>
	private List<int> odaiKind = new List<int>();
	public Image[] odaiCakeImg;
	public Image[] setCakeImg;
	public Sprite[] cakeSp;
	
	public Image[] hukidasi;
	
	public GameObject catObj;
	private Animator catAnime;
	
	public GameObject[] cCatObj;
	private Animator[] cCatAnime = new Animator[5];
	public GameObject dammyCatObj;
	private Vector3 cCatBasePos;
	private float cCatShopPosX;
	/// <summary>
	/// Which of the five cats carries the current order.
	/// </summary>
	private int cCatIdx;
	
	public GameObject youseiObj;
	private Animator youseiAnime;
	private Vector3 youseiBasePos;
	/// <summary>
	/// dispYouseiFlg means a fairy appearance is waiting to be shown; nowYouseiFlg stays set from
	/// the roll until the fairy leaves or is tapped, so no second roll happens meanwhile.
	/// </summary>
	private bool dispYouseiFlg;
	private bool nowYouseiFlg;
	
	public GameObject bonusCatImg;
	public GameObject bonusStrImg;
	private Vector3 bonusCatBasePos;
	private Vector3 bonusStrBasePos;
	
	public Button[] cakeBtn;
	public Button bonusCakeBtn;
	
	public Image btnMaskImg;
	/// <summary>
	/// The kind of the tapped cake, which also indexes cakeSp.
	/// </summary>
	private int tapBtnIdx;
	
	public Image maruImg;
	public Image batuImg;
	
	public GameObject plusTimeObj;
	public Sprite[] timeSpJp;
	public Sprite[] timeSpEn;
	private float basePosY;
	
	public GameObject end;
	public Text score;
	private int scoreCnt;
	
	public Text comboTxt;
	private int comboCnt;
	private string comboStr;
	
	public GameObject movie;

	// Use this for initialization
	void Start () {
		// Static flags would otherwise carry over from a previous round.
		gameStartFlg = false;
		gameEndFlg = false;
		
		noTapFlg = true;
		stopFlg = false;
		noLoopFlg = false;
		
		bonusFlg = false;
		bonusEndFlg = false;
		
		odaiCntChgFlg = false;
		
		dispYouseiFlg = false;
		nowYouseiFlg = false;
		
		nowTapFlg = false;
		
		plusTime = 0;
		stopTime = 0;
		bonusStopTime = 0f;
		stopStartTime = 0;
		
		cCatIdx = 0;
		
		scoreCnt = 0;
		comboCnt = 0;
		
		// sceneStart is handed over as a callback; it opens the instructions window.
		FDManager.sceneFade(sceneStart);
		
		// The level-1 bubble starts pulsing to 1.08 scale and back endlessly; disabling the Image
		// below hides it without stopping the tween.
		Hashtable ht = new Hashtable();
        ht.Add("x", 1.08f);
        ht.Add("y", 1.08f);
        ht.Add("loopType", iTween.LoopType.pingPong);
        ht.Add("easeType", iTween.EaseType.easeOutCubic);
        ht.Add("time", 0.4f);
        ht.Add("islocal", true);
        ht.Add("oncomplete", "CompleteHandler");
        ht.Add("oncompletetarget", gameObject);
        iTween.ScaleTo(hukidasi[0].gameObject, ht);
        hukidasi[0].enabled = false;
        hukidasi[1].enabled = false;
        hukidasi[2].enabled = false;
		
		// Both order arrays are assumed to hold at least 8 slots, the size of a level-3 order.
		for(int i=0; i<8; i++){
			odaiCakeImg[i].enabled = false;
			setCakeImg[i].enabled = false;
		}
		
		catAnime = catObj.GetComponent<Animator>();
		youseiAnime = youseiObj.GetComponent<Animator>();
		
		for(int i=0; i<5; i++){
			cCatAnime[i] = cCatObj[i].GetComponent<Animator>();
		}
		
		// Every cat is sent back to cat 0's start position, and each order slides its cat to the
		// dummy cat's x.
		cCatBasePos = cCatObj[0].transform.position;
		cCatShopPosX = dammyCatObj.transform.position.x;
		
		youseiBasePos = youseiObj.transform.position;
		bonusCatBasePos = bonusCatImg.transform.position;
		bonusStrBasePos = bonusStrImg.transform.position;
		
		score.text = "0";
		
		comboTxt.text = string.Empty;
		comboTxt.enabled = false;
		if(Welletec8CoreModel.isChinese())
		{
			comboStr = "连击";
		}else{
			comboStr = "Combo";
		}
		
		bonusCakeBtn.gameObject.SetActive(false);
		
		btnMaskImg.enabled = false;
		
		maruImg.enabled = false;
		batuImg.enabled = false;
		
		basePosY = plusTimeObj.transform.position.y;

		SoundManager.Instance.PlayBGM(1);
	}
	
	private void sceneStart()
	{
		CommonItem.openWin(setumei);
		// Taps stay ignored for one second after the instructions open.
		Invoke("tapOK", 1);
	}
	
	private void tapOK()
	{
		noTapFlg = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(noLoopFlg || noTapFlg || stopFlg){
			//終了後やストップ中はなにもしない
			return;
		}
		
		if(gameEndFlg){
			
			//終了したら全部を止めて終了演出
		
			noLoopFlg = true;
			
			// noLoopFlg was set just above, so this ending block runs only once.
			SoundManager.Instance.PlaySE(Common.Define.SE_ENDSE);
			SoundManager.Instance.StopBGM();
			
			iTween.Stop(hukidasi[0].gameObject);
			iTween.Stop(hukidasi[1].gameObject);
			iTween.Stop(hukidasi[2].gameObject);
			
			iTween.Stop(youseiObj);
			
			catAnime.SetFloat("spd", 0);
			youseiAnime.SetFloat("spd", 0);
			
			for(int i=0; i<5; i++){
				cCatAnime[i].SetFloat("spd", 0);
			}
			
			Invoke("endSEPlay", 0.5f);
			
			// The end panel drops to local 0,0 over 2 s; afterEnd then stores the score.
			Hashtable ht = new Hashtable();
			ht.Add("x", 0);
			ht.Add("y", 0);
			ht.Add("time", 2f);
			ht.Add("easeType",iTween.EaseType.easeOutBounce);
			ht.Add("oncomplete","afterEnd");
			ht.Add("oncompletetarget",gameObject);
			ht.Add("isLocal",true);
			iTween.MoveTo(end, ht);
			
		}else{
		
			if(bonusFlg && !bonusEndFlg){
				// Pauses taken during the bonus are excluded; a bonus started at t=100 with 3 s
				// paused reads 10 at t=113.
				float elapsed = Time.time - bonusStartTime - bonusStopTime;
				if(elapsed >= Common.Define.BONUS_TIME){
					bonusEndFlg = true;
				}
			}
		
			///ゲーム開始していたら
			if(gameStartFlg){
				//ゲージ変化
				float elapsed = Time.time - startTime - stopTime - plusTime;
				// The bar runs from 1 down to 0 over ALL_TIME seconds of play; at half of ALL_TIME
				// it reads 0.5, and 5 bonus seconds raise it by 5/ALL_TIME.
				float cnt = 1 - (elapsed / Common.Define.ALL_TIME);
				
				if(cnt <= 0){
					
					// A stored 0 means the current run has not yet been offered the video. Play
					// pauses and the offer is shown in place of ending the game. While stopTap
					// refuses, as when a tap is being judged, neither happens until a later frame.
					int gamestartflg = PlayerPrefs.GetInt("welletec8gamestart", 1);
					if(gamestartflg == 0){
						//ポーズをかける
						stopTap();
						movie.SetActive(stopFlg);
						return;
					}
				}
				
				
				// Reaching this point means the offer was already made or refused, so the round
				// ends on the next frame's Update.
				if(cnt <= 0){
					cnt = 0;
					gameEndFlg = true;
				}else if(cnt > 1){
					cnt = 1;
					// Setting plusTime to the elapsed play time keeps the bar exactly full and drops
					// extra time beyond 45 seconds.
					plusTime = Time.time - startTime - stopTime;
				}
				bar.fillAmount = cnt;
				
				
				//お題の個数チェック
				float gameElapsed = Time.time - startTime - stopTime;
				if( (gameElapsed >= 20 && level == 1 && !odaiCntChgFlg) || (gameElapsed >= 40 && level == 2 && !odaiCntChgFlg) ){
					odaiCntChgFlg = true;
				}
			}
			
			//もしUIタッチ中なら
			if( 0 < Input.touchCount && EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)){
				return;
			}
			
			//タップ開始前だったら
			var phase = GodTouches.GodTouch.GetPhase();
			// Before the start, any finished tap shrinks the instructions window away and starts
			// the ready sequence; noTapFlg makes this fire once.
			if(phase == GodTouches.GodPhase.Ended && !gameStartFlg){
				noTapFlg = true;
			
				Hashtable ht = new Hashtable();
				ht.Add("x", 0);
				ht.Add("y", 0);
				ht.Add("time", 0.3f);
				ht.Add("easeType",iTween.EaseType.easeInBack);
				ht.Add("oncomplete","readyAnime");
				ht.Add("oncompletetarget",gameObject);
				iTween.ScaleTo(setumei, ht);
			}
			
		}
	}

	/// <summary>
	/// Taken when the player accepts the time-out video offer, while the pause window opened by
	/// stopTap is still showing.
	/// </summary>
	public void movieyes()
	{
		if (noTapFlg || noLoopFlg)
		{
			return;
		}
		noTapFlg = true;
		SoundManager.Instance.PlaySE(Common.Define.SE_BUTTON);
		Welletec8ADS.Instance.ReadyVideoAdShow(true,delegate(string obj)
		{
			if (obj.Equals(Welletec8ADS.VideoAdCanSendReward))
			{
				// A full ALL_TIME is added; since elapsed had reached about ALL_TIME, the bar
				// returns to about full.
				plusTime += Common.Define.ALL_TIME;
				movie.SetActive(false);
				// Storing 1 stops the offer from appearing again this run.
				PlayerPrefs.SetInt("welletec8gamestart", 1);
				Hashtable args = new Hashtable
				{
					{ "x", 0 },
					{ "y", 0 },
					{ "time", 0.3f },
					{ "easeType", iTween.EaseType.easeInBack },
					{ "oncomplete", "afterCloseStopWin" },
					{ "oncompletetarget", gameObject }
				};
				// Closing through afterCloseStopWin resumes tweens and adds the paused span to
				// stopTime.
				iTween.ScaleTo(stopWin, args);
				titleBtn.SetActive(false);
				returnBtn.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Declining closes the window without extra time, so elapsed is still at least ALL_TIME and
	/// the round ends on the next Update.
	/// </summary>
	public void movieno()
	{
		movie.SetActive(false);
		PlayerPrefs.SetInt("welletec8gamestart", 1);
		Hashtable args = new Hashtable
				{
					{ "x", 0 },
					{ "y", 0 },
					{ "time", 0.3f },
					{ "easeType", iTween.EaseType.easeInBack },
					{ "oncomplete", "afterCloseStopWin" },
					{ "oncompletetarget", gameObject }
				};
		iTween.ScaleTo(stopWin, args);
		titleBtn.SetActive(false);
		returnBtn.SetActive(false);
	}
	public void moviere()
	{
		SoundManager.Instance.PlaySE(Common.Define.SE_BUTTON);
		// Reloads the game scene from the start.
		FDManager.nextScene(FDManager.sceneid.game);
	}

	private void makeOdai()
	{
		// A pending level change stops the old bubble's pulse and starts the next one's.
		if(odaiCntChgFlg){
			odaiCntChgFlg = false;
			if(level == 1){
				level = 2;
				odaiCnt = 6;
				
				iTween.Stop(hukidasi[0].gameObject);
				
        Hashtable ht = new Hashtable();
        ht.Add("x", 1.08f);
        ht.Add("y", 1.08f);
        ht.Add("loopType", iTween.LoopType.pingPong);
        ht.Add("easeType", iTween.EaseType.easeOutCubic);
        ht.Add("time", 0.4f);
        ht.Add("islocal", true);
        ht.Add("oncomplete", "CompleteHandler");
        ht.Add("oncompletetarget", gameObject);
        iTween.ScaleTo(hukidasi[1].gameObject, ht);
			}else if(level == 2){
				level = 3;
				odaiCnt = 8;
				
				iTween.Stop(hukidasi[1].gameObject);
				
        Hashtable ht = new Hashtable();
        ht.Add("x", 1.08f);
        ht.Add("y", 1.08f);
        ht.Add("loopType", iTween.LoopType.pingPong);
        ht.Add("easeType", iTween.EaseType.easeOutCubic);
        ht.Add("time", 0.4f);
        ht.Add("islocal", true);
        ht.Add("oncomplete", "CompleteHandler");
        ht.Add("oncompletetarget", gameObject);
        iTween.ScaleTo(hukidasi[2].gameObject, ht);
			}
		}
		
		odaiKind = new List<int>();
		
		// During a bonus every slot is kind 2.
		if(bonusFlg){
			for(int i=0; i<odaiCnt; i++){
				odaiKind.Add(2);
				odaiCakeImg[i].sprite = cakeSp[odaiKind[i]];
			}
		}else{
			for(int i=0; i<odaiCnt; i++){
				// Range's upper bound is exclusive, so kinds run 0 to 7; duplicates are allowed
				// and each needs its own tap.
				odaiKind.Add(Random.Range(0,8));
				odaiCakeImg[i].sprite = cakeSp[odaiKind[i]];
			}
		}
		
		// Any of the five cats, 0 to 4, may carry the order.
		cCatIdx = Random.Range(0,5);
		
		//お題ができたらお題持ったトラ猫の出現(横移動)
		Hashtable ht2 = new Hashtable();
		// The cat slides to the counter in 0.1 s; afterCatMove then reveals the order and reopens
		// taps.
		ht2.Add("x", cCatShopPosX);
		ht2.Add("time", 0.1f);
		ht2.Add("easeType",iTween.EaseType.linear);
		ht2.Add("oncomplete","afterCatMove");
		ht2.Add("oncompletetarget",gameObject);

        iTween.MoveTo(cCatObj[cCatIdx], ht2);
		SoundManager.Instance.PlaySE(Common.Define.SE_THEMECNG);
		
	}
	
	private void afterCatMove()
	{
		// The order is shown only after the cat arrives, which also clears both tap flags.
		hukidasi[level - 1].enabled = true;
		
		for(int i=0; i<odaiCnt; i++){
			odaiCakeImg[i].enabled = true;
		}
		
		nowTapFlg = false;
		noTapFlg = false;
	}
	
	/// <summary>
	/// idx is the cake kind of the pressed button.
	/// </summary>
	public void tapCakeBtn(int idx)
	{
		if(!gameStartFlg || stopFlg || gameEndFlg || noTapFlg || nowTapFlg){
			return;
		}
		
		nowTapFlg = true;
		
		tapBtnIdx = idx;
		
		catAnime.SetBool("get", true);

		// The judgment waits CAKE_GET_SPEED seconds for the cat's catch animation.
		Invoke("afterCakeSet", Common.Define.CAKE_GET_SPEED);

		SoundManager.Instance.PlaySE(Common.Define.SE_MAKEBTN);
	}
	
	private void afterCakeSet()
	{
		if(gameEndFlg || noTapFlg){
			return;
		}
		
		bool correctFlg = false;
		
		// Only the first matching entry is removed, so an order holding two of a kind needs two
		// taps.
		for(int i=0; i<odaiKind.Count; i++){
			if(odaiKind[i] == tapBtnIdx){
				correctFlg = true;
				odaiKind.RemoveAt(i);
				
				break;
			}
		}
		
		//正解時
		if(correctFlg){
		
			//ケーキ置く
			int setIdx = odaiCnt - odaiKind.Count - 1;

			setCakeImg[setIdx].sprite = cakeSp[tapBtnIdx];
		
			setCakeImg[setIdx].enabled = true;
			
			SoundManager.Instance.PlaySE(Common.Define.SE_MAKE);
			
			//スコアとコンボとボーナス
			scoreCnt++;
			score.text = scoreCnt.ToString();
			
			if(comboCnt == 0){
				comboTxt.enabled = true;
			}
			
			comboCnt++;
			comboTxt.text = comboCnt.ToString() + comboStr;
			
			// A combo of 20 adds 5 s with label sprite 0, and each later multiple of 20 (40, 60,
			// …) adds 10 s with sprite 1.
			if(comboCnt % 20 == 0){
				if(comboCnt == 20){
					plusTime += 5;
					plusTimeAnimation(0);
				}else{
					plusTime += 10;
					plusTimeAnimation(1);
				}
			}
			
			//妖精出現
			if(!nowYouseiFlg && !bonusFlg){
				// One chance in BONUS_CNT per correct cake, rolled only when no fairy is out and
				// no bonus is running.
				int youseiRnd = Random.Range(0, Common.Define.BONUS_CNT);
				if(youseiRnd == 0){
					dispYouseiFlg = true;
					nowYouseiFlg = true;
				}
			}
			
			// nowTapFlg stays set here, so no taps land until the next order is revealed.
			if(odaiKind.Count == 0){
			
				//お題制覇
				maruImg.enabled = true;
				
				SoundManager.Instance.PlaySE(Common.Define.SE_SEIKAI);
				
				if(bonusFlg){
					Invoke("afterOdaiClearBonus", 0.3f);
				}else{
					Invoke("afterOdaiClear", 1);
				}
			}else{
				
				// Mid-order the fairy appears at once; on a clear, afterOdaiClear shows it
				// instead.
				if(dispYouseiFlg){
					youseiDisp();
				}
				
				nowTapFlg = false;
			}
			
		}else{
			//違ったとき
			
			catAnime.SetBool("miss", true);
			SoundManager.Instance.PlaySE(Common.Define.SE_HUSEIKAI);
			
			batuImg.enabled = true;
			
			comboCnt = 0;
			comboTxt.enabled = false;
			
			btnMaskImg.enabled = true;
			
			Invoke("afterMiss", 1);
		}
	}
	
	private void afterOdaiClearBonus()
	{
		if(gameEndFlg || noTapFlg){
			return;
		}
		
		catAnime.SetBool("mogu", true);
		SoundManager.Instance.PlaySE(Common.Define.SE_EAT);
		
		cCatAnime[cCatIdx].SetBool("miss", true);
		
		eatCake();
	}
	
	/// <summary>
	/// Removes one placed cake per call in the order 6, 4, 2, 0, 1, 3, 5, 7, skipping hidden slots,
	/// and re-invokes itself; a 4-cake order is eaten as 2, 0, 1, 3.
	/// </summary>
	private void eatCake()
	{
		bool finFlg = true;
		
		if(setCakeImg[6].enabled){
			setCakeImg[6].enabled = false;
			finFlg = false;
		}else if(setCakeImg[4].enabled){
			setCakeImg[4].enabled = false;
			finFlg = false;
		}else if(setCakeImg[2].enabled){
			setCakeImg[2].enabled = false;
			finFlg = false;
		}else if(setCakeImg[0].enabled){
			setCakeImg[0].enabled = false;
			finFlg = false;
		}else if(setCakeImg[1].enabled){
			setCakeImg[1].enabled = false;
			finFlg = false;
		}else if(setCakeImg[3].enabled){
			setCakeImg[3].enabled = false;
			finFlg = false;
		}else if(setCakeImg[5].enabled){
			setCakeImg[5].enabled = false;
			finFlg = false;
		}else if(setCakeImg[7].enabled){
			setCakeImg[7].enabled = false;
			finFlg = false;
		}
		
		// A call that finds nothing left plays the gulp and moves on to the next order.
		if(finFlg){
			
			catAnime.SetBool("mogu", false);
			catAnime.SetBool("goku", true);
			SoundManager.Instance.PlaySE(Common.Define.SE_GOKURI);
			
			Invoke("afterOdaiClear", 0.25f);
			
		}else{
			
			float waitTime = 0;
			
			// Bigger orders are eaten faster: 0.15 s per cake for 4, 0.1 s for 6, 0.075 s for 8.
			if(odaiCnt == 4){
				waitTime = 0.15f;
			}else if(odaiCnt == 6){
				waitTime = 0.1f;
			}else{
				waitTime = 0.075f;
			}
			
			Invoke("eatCake", waitTime);
			
		}
	}

	private void afterOdaiClear()
	{
		if(gameEndFlg || noTapFlg){
			return;
		}
		
		if(dispYouseiFlg){
			youseiDisp();
		}
		
		// The carrying cat is reset before the next order picks a cat at random.
		cCatObj[cCatIdx].transform.position = cCatBasePos;
		cCatAnime[cCatIdx].SetBool("miss", false);
		
		maruImg.enabled = false;
		
		hukidasi[level - 1].enabled = false;
		
		for(int i=0; i<odaiCnt; i++){
			odaiCakeImg[i].enabled = false;
			setCakeImg[i].enabled = false;
		}
		
		if(bonusFlg){
			//ボーナス終わったら
			catAnime.SetBool("goku", false);
			// Normal buttons and music return only once Update has flagged the bonus time as over.
			if(bonusEndFlg){
				bonusEndFlg = false;
				
				for(int i=0; i<8; i++){
					cakeBtn[i].gameObject.SetActive(true);
				}
				bonusCakeBtn.gameObject.SetActive(false);
				
				catAnime.SetBool("bonus", false);
				SoundManager.Instance.StopBGM();
				SoundManager.Instance.PlayBGM(1);
				
				bonusFlg = false;
			}
		}
		
		makeOdai();
	}
	
	private void youseiDisp()
	{
		dispYouseiFlg = false;
		
		youseiObj.transform.position = youseiBasePos;
		SoundManager.Instance.PlaySE(Common.Define.SE_YOUSEI);

		//妖精出現
		Hashtable ht5 = new Hashtable();
        // The fairy crosses linearly 1.5 screen widths to the left over 4 s; arriving clears
        // nowYouseiFlg.
        ht5.Add("x", youseiObj.transform.position.x - (Screen.width * 1.5f));
        ht5.Add("time", 4f);
        ht5.Add("easeType",iTween.EaseType.linear);
        ht5.Add("oncomplete","afterYouseiDisp");
        ht5.Add("oncompletetarget",gameObject);

        iTween.MoveTo(youseiObj, ht5);
	}
	
	private void afterYouseiDisp()
	{
		nowYouseiFlg = false;
	}
	
	/// <summary>
	/// Tapping the fairy starts the bonus: input locks, the fever images slide in, and the current
	/// order is dropped without scoring.
	/// </summary>
	public void tapYousei()
	{
		if(gameEndFlg || noTapFlg || nowTapFlg){
			return;
		}
		
		noTapFlg = true;
		
		nowYouseiFlg = false;
		
		iTween.Stop(youseiObj);
		youseiObj.transform.position = youseiBasePos;
		
		SoundManager.Instance.PlaySE(Common.Define.SE_CUTIN);
		SoundManager.Instance.PlaySE(Common.Define.SE_KIRAN);
		SoundManager.Instance.StopBGM();
		
		bonusBKMove.moveOnFlg = true;
		

		//フィーバーに入る
		float catTargetX = bonusCatImg.transform.position.x - Screen.width;
		Hashtable ht = new Hashtable();
        ht.Add("x", catTargetX);
        ht.Add("time", 0.1f);
        ht.Add("easeType",iTween.EaseType.linear);
        ht.Add("oncomplete","afterYouseiDisp");
        ht.Add("oncompletetarget",gameObject);

        iTween.MoveTo(bonusCatImg, ht);

		//FEVER!移動
		float bonusStrTargetX = bonusStrImg.transform.position.x - Screen.width;
		Hashtable ht3 = new Hashtable();
        ht3.Add("x", bonusStrTargetX);
        ht3.Add("time", 0.1f);
        ht3.Add("easeType",iTween.EaseType.linear);

        iTween.MoveTo(bonusStrImg, ht3);
		
		
		hukidasi[level - 1].enabled = false;
		
		for(int i=0; i<odaiCnt; i++){
			odaiCakeImg[i].enabled = false;
			setCakeImg[i].enabled = false;
		}
		odaiKind.Clear();
		
		//バグ対策(トラ猫が初期位置にないことがある)
		cCatObj[cCatIdx].transform.position = cCatBasePos;
		
		// startBonus runs after the 2.5 s intro.
		Invoke("startBonus", 2.5f);
		
	}
	
	private void startBonus()
	{
		// Update skipped the intro while noTapFlg was set, and adding 2.5 s here keeps the intro
		// out of elapsed play time.
		stopTime += 2.5f;
		
		bonusStartTime = Time.time;
		bonusStopTime = 0;
		
		bonusBKMove.moveOffFlg = true;
		
		bonusCatImg.transform.position = bonusCatBasePos;
		bonusStrImg.transform.position = bonusStrBasePos;
		
		for(int i=0; i<8; i++){
			cakeBtn[i].gameObject.SetActive(false);
		}
		bonusCakeBtn.gameObject.SetActive(true);
		
		catAnime.SetBool("bonus", true);
		SoundManager.Instance.PlayBGM(3);
		
		bonusFlg = true;
		
		makeOdai();
	}
	
	private void afterMiss()
	{
		batuImg.enabled = false;
		
		catAnime.SetBool("miss", false);
		
		btnMaskImg.enabled = false;
		
		// Frees taps again after a miss.
		nowTapFlg = false;
	}

	private void plusTimeAnimation(int timeIdx)
	{
		if(Welletec8CoreModel.isChinese())
		{
			plusTimeObj.GetComponent<Image>().sprite = timeSpJp[timeIdx];
		}else{
			plusTimeObj.GetComponent<Image>().sprite = timeSpEn[timeIdx];
		}
		
		// Resets the label before the fade, which FadeUpdate then drives toward 0.
		plusTimeObj.GetComponent<Image>().color = new Color(255, 255, 255, 255);
		
		Hashtable ht = new Hashtable();
		// The label rises to SetScale.objMinusTopY below the top of the screen over 1.5 s,
		// matching the fade length.
		ht.Add("y", Screen.height - SetScale.objMinusTopY);
		ht.Add("time", 1.5f);
		ht.Add("easeType",iTween.EaseType.linear);
		ht.Add("oncompletetarget",gameObject);
        iTween.MoveTo(plusTimeObj, ht);
		
		fadeOut(1.5f);
	}
	
	private void fadeOut(float fadeTime)
	{
	    //だんだん消える
        Hashtable fadeTblInvisible = new Hashtable();
        fadeTblInvisible.Add("from", 1f);
        fadeTblInvisible.Add("to", 0f);
        fadeTblInvisible.Add("time", fadeTime);
        fadeTblInvisible.Add("onupdate", "FadeUpdate");
        fadeTblInvisible.Add("oncomplete", "FadeComplete");
        fadeTblInvisible.Add("oncompletetarget", gameObject);
        // The tween runs on this object and feeds values from 1 to 0 to FadeUpdate as the alpha.
        iTween.ValueTo(gameObject, fadeTblInvisible);
	}
	
	private void FadeUpdate(float alpha)
	{
		plusTimeObj.GetComponent<Image>().color = new Color(255, 255, 255, alpha);
	}
	
	private void FadeComplete()
	{
		// Puts the label back at its start height for the next combo reward.
		Vector3 basePos = plusTimeObj.transform.position;
		basePos.y = basePosY;
		plusTimeObj.transform.position = basePos;
	}
	
	//効果音をずらす
	private void endSEPlay()
	{
		SoundManager.Instance.PlaySE(Common.Define.SE_ENDJING);
	}
	
	private void afterEnd()
	{
		// The score is read back from its label and stored with rankSeniKbn for the result scene,
		// which loads 2 s later.
		CommonItem.nowScore = int.Parse(score.text);
		CommonItem.rankSeniKbn = 0;
		
		Invoke("NextScene", 2);
	}
	
	void NextScene() {
		FDManager.nextScene(FDManager.sceneid.result);
	}
	
	private void readyAnime()
	{
		
		ready.SetActive(true);
		
		Hashtable ht = new Hashtable();
		// "Ready" scales to 0.8 over 2 s, then goAnime bounces "Go" to full size and the clock
		// starts 1 s after that.
		ht.Add("x", 0.8);
		ht.Add("y", 0.8);
		ht.Add("time", 2.0f);
		ht.Add("oncomplete","goAnime");
		ht.Add("oncompletetarget",gameObject);
        iTween.ScaleTo(ready, ht);
		ready.GetComponent<FadeNoDestroy>().enabled = true;
	}
	
	private void goAnime()
	{
		go.SetActive(true);
		
		Hashtable ht = new Hashtable();
		ht.Add("x", 1);
		ht.Add("y", 1);
		ht.Add("time", 0.5f);
		ht.Add("easeType",iTween.EaseType.easeOutBounce);
		ht.Add("oncomplete","afterGo");
		ht.Add("oncompletetarget",gameObject);
        iTween.ScaleTo(go, ht);
	}
	
	private void afterGo()
	{
		Invoke("gameStart", 1.0f);
	}
	
	private void gameStart()
	{
		// Storing 0 marks this run as not yet offered the time-out video.
		PlayerPrefs.SetInt("welletec8gamestart", 0);
		
		go.SetActive(false);
		
		gameStartFlg = true;

		startTime = Time.time;
		
		makeOdai();
		

	}
	
	public void stopTap()
	{
		// Refused while a tap is being judged or a transition runs, which is why the time-out
		// offer can wait a frame.
		if(noTapFlg || !gameStartFlg || noLoopFlg || stopFlg || nowTapFlg){
			return;
		}
		
		noTapFlg = true;
		
		// afterCloseStopWin measures the pause from this moment.
		stopStartTime = Time.time;
		
		stopFlg = true;
		
		iTween.Pause(youseiObj);
		iTween.Pause(hukidasi[0].gameObject);
		iTween.Pause(hukidasi[1].gameObject);
		iTween.Pause(hukidasi[2].gameObject);
		
		for(int i=0; i<5; i++){
			iTween.Pause(cCatObj[i]);
		}
		
		catAnime.SetFloat("spd", 0);
		youseiAnime.SetFloat("spd", 0);
		
		for(int i=0; i<5; i++){
			cCatAnime[i].SetFloat("spd", 0);
		}
		
		SoundManager.Instance.PlaySE(Common.Define.SE_BUTTON);
		
		stopWin.SetActive(true);
		
		// The window opens from zero scale; the title and return buttons appear only when
		// afterOpenStopWin runs.
		stopWin.GetComponent<Transform>().localScale = new Vector2(0, 0);
		Hashtable ht = new Hashtable();
		ht.Add("x", 1);
		ht.Add("y", 1);
		ht.Add("time", 0.5f);
		ht.Add("easeType",iTween.EaseType.easeOutBounce);
		ht.Add("oncomplete","afterOpenStopWin");
		ht.Add("oncompletetarget",gameObject);
        iTween.ScaleTo(stopWin, ht);
	}
	
	private void afterOpenStopWin()
	{
		titleBtn.SetActive(true);
		returnBtn.SetActive(true);
		
		noTapFlg = false;
	}
	
	public void tapGoTitle()
	{
		if(noTapFlg || noLoopFlg){
			return;
		}
		
		noTapFlg = true;
		
		SoundManager.Instance.PlaySE(Common.Define.SE_BUTTON);
		
		// Leaves for the title scene; noTapFlg blocks a second press meanwhile.
		FDManager.nextScene(FDManager.sceneid.title);
	}
	
	public void tapReturn()
	{
		if(noTapFlg || noLoopFlg){
			return;
		}
		
		noTapFlg = true;
		
		SoundManager.Instance.PlaySE(Common.Define.SE_BUTTON);
		
		Hashtable ht = new Hashtable();
		ht.Add("x", 0);
		ht.Add("y", 0);
		ht.Add("time", 0.3f);
		ht.Add("easeType",iTween.EaseType.easeInBack);
		ht.Add("oncomplete","afterCloseStopWin");
		ht.Add("oncompletetarget",gameObject);
        // Resuming happens only after the window has shrunk, in afterCloseStopWin.
        iTween.ScaleTo(stopWin, ht);
		
		titleBtn.SetActive(false);
		returnBtn.SetActive(false);
	}
	
	private void afterCloseStopWin()
	{
		
		iTween.Resume(youseiObj);
		iTween.Resume(hukidasi[0].gameObject);
		iTween.Resume(hukidasi[1].gameObject);
		iTween.Resume(hukidasi[2].gameObject);
		
		for(int i=0; i<5; i++){
			iTween.Resume(cCatObj[i]);
		}
		
		catAnime.SetFloat("spd", 1);
		youseiAnime.SetFloat("spd", 1);
		
		for(int i=0; i<5; i++){
			cCatAnime[i].SetFloat("spd", 1);
		}
		
		
		// A pause from t=30 to t=38 adds 8 s, so the bar and level clocks resume exactly where
		// they stopped.
		stopTime += (Time.time - stopStartTime);
		
		if(bonusFlg){
			bonusStopTime += (Time.time - stopStartTime);
		}
		
		stopFlg = false;
		
		noTapFlg = false;
	}
}
