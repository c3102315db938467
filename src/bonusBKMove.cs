/*
 * Scrolls two background images left in a loop during the bonus effect. Other code sets the static
 * moveOnFlg or moveOffFlg, and the next Update consumes the request. If both are set in the same
 * frame, off wins because it is checked second.
 */
using UnityEngine;
using UnityEngine.UI;

public class bonusBKMove : MonoBehaviour {

	public static bool moveOnFlg;
	public static bool moveOffFlg;
	private bool moveFlg;
	private float moveSpanX;
	public Image back1;		//移動させる背景1
	public Image back2;		//移動させる背景2

	void  Start(){
		back1.enabled =false;
		back2.enabled =false;
		moveOnFlg = false;
		moveOffFlg = false;
		moveFlg = false;
		moveSpanX = 15f;
	}

	void  Update(){
		if (moveOnFlg){
			moveOnFlg = false;	//Off
			back1.enabled =true;	//Back1:表示
			back2.enabled =true;	//Back2:表示
			moveFlg = true;
		}
		if (moveOffFlg){
			moveOffFlg = false;	//Off
			back1.enabled =false;	//Back1:非表示
			back2.enabled =false;	//Back2:非表示
			moveFlg = false;
		}
		if (moveFlg){
			//ボーナス演出移動
			Vector3 movePos1 = back1.transform.localPosition;
			movePos1.x -= moveSpanX;
			back1.transform.localPosition = movePos1;
			Vector3 movePos2 = back2.transform.localPosition;
			movePos2.x -= moveSpanX;
			back2.transform.localPosition = movePos2;

			// The images move 15 units per frame. One that reaches x ≤ -720 jumps to 720 right of
			// the other: with back1 at 0 and back2 at 720, after 48 frames back1 moves to 720.
			if (back1.transform.localPosition.x <= -720f){	//背景が画面外に出たら移動
				back1.transform.localPosition =  new Vector3(  back2.transform.localPosition.x+720f,  back2.transform.localPosition.y,   0);	//背景1を背景2の右端に移動
			}
			if (back2.transform.localPosition.x <= -720f){	//背景が画面外に出たら移動
				back2.transform.localPosition =  new Vector3(  back1.transform.localPosition.x+720f,  back1.transform.localPosition.y,    0);	//背景2を背景1の右端に移動
			}
		}
	}
}
