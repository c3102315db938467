/*
 * Fades an Image out linearly over fadeTime, then pins its alpha at 0 and stops updating while the
 * object stays alive.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeNoDestroy : MonoBehaviour
{
	//フェードアウト時間の設定
	public float fadeTime = 1f;
	private float currentRemainTime;
	private Image spRenderer;

	bool noExeFlg;

	void Start ()
	{
		currentRemainTime = fadeTime;
		spRenderer = GetComponent<Image>();
		noExeFlg = false;
	}

	void Update ()
	{
		if (noExeFlg) {
			return ;
		}

		currentRemainTime -= Time.deltaTime;

		if (currentRemainTime <= 0) {
			var col = spRenderer.color;
			col.a = 0;
			spRenderer.color = col;
			noExeFlg = true;
		//時間経過していないならだんだん透明にする
		} else {
			// With fadeTime 1, after 0.25 s the alpha is 0.75. The Image's own starting alpha is
			// ignored.
			float alpha = currentRemainTime / fadeTime;
			var col = spRenderer.color;
			col.a= alpha;
			spRenderer.color = col;
		}
	}
}
