/*
 * In Awake, sets shared scale factors from the screen width against a 720-pixel base.
 */
using UnityEngine;

//画面サイズに合わせた倍率
public class SetScale : MonoBehaviour
{
	public static float xScale = 1f;	//720幅基準の横倍率
	public static float objMinusTopY;	//+時間が上がる画面上端からの距離

	void Awake()
	{
		xScale = Screen.width / 720f;
		// Example: a 1080-wide screen gives xScale 1.5 and 375.
		objMinusTopY = 250f * xScale;
	}
}
