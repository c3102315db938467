/*
 * Fits a UI element inside the device safe area once, in Awake. It turns Screen.safeArea from
 * pixels into 0 to 1 anchor fractions and clamps the element's existing anchors into that range.
 * It also sets the static iPhoneXFlg when the screen is 1125 by 2436 in either orientation.
 */
using UnityEngine;

/// <summary>
/// セーフエリアの制限
/// </summary>
public class SafeAreaBounds : MonoBehaviour
{
	/// <summary>
	/// iPhoneX判定フラグ
	/// </summary>
	public static bool iPhoneXFlg = false;

	/// <summary>
	/// 制限画像
	/// </summary>
	RectTransform target;

	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		// GetComponent requires a RectTransform on the same object. Later screen changes are not
		// reapplied, because ApplySafeArea runs only here.
		target = GetComponent<RectTransform>();
		ApplySafeArea();
	}

	/// <summary>
	/// セーフエリアを適用する
	/// </summary>
	void ApplySafeArea()
	{
		Rect safeArea = Screen.safeArea;

		//iPhoneXの判定
        if((Screen.width == 1125 && Screen.height == 2436) || (Screen.width == 2436 && Screen.height == 1125))
        {
			iPhoneXFlg = true;
        }

		Vector2 anchorMin = safeArea.position;
		Vector2 anchorMax = safeArea.position + safeArea.size;
		// For example, a safe area at (0,102) with size 1125 by 2202 on a 1125 by 2436 screen
		// gives y anchors of 0.042 and 0.946.
		anchorMin.x /= Screen.width;
		anchorMin.y /= Screen.height;
		anchorMax.x /= Screen.width;
		anchorMax.y /= Screen.height;

		// Clamping, rather than assigning, keeps anchors that are already inside the safe area. A
		// full stretch from 0 to 1 shrinks to the safe fractions.
		target.anchorMin = new Vector2(
			Mathf.Clamp(target.anchorMin.x, anchorMin.x, anchorMax.x),
			Mathf.Clamp(target.anchorMin.y, anchorMin.y, anchorMax.y)
		);
		target.anchorMax = new Vector2(
			Mathf.Clamp(target.anchorMax.x, anchorMin.x, anchorMax.x),
			Mathf.Clamp(target.anchorMax.y, anchorMin.y, anchorMax.y)
		);
	}
}
