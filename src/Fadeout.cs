/*
 * Fades a SpriteRenderer out linearly over fadeTime, then destroys its GameObject.
 */
using UnityEngine;

public class Fadeout : MonoBehaviour
{
	public float fadeTime = 1f;	//フェードアウト時間の設定
	private float currentRemainTime;
	private SpriteRenderer spRenderer;

	void Start ()
	{
		currentRemainTime = fadeTime;
		spRenderer = GetComponent<SpriteRenderer>();
	}

	void Update ()
	{
		currentRemainTime -= Time.deltaTime;

		//時間経過したらゲームオブジェクトを削除する
		if (currentRemainTime <= 0) {
			Destroy(gameObject);
		//時間経過していないならだんだん透明にする
		} else {
			// Alpha is remaining time over total time: 0.4 s left of 1 s gives alpha 0.4.
			float alpha = currentRemainTime / fadeTime;
			var col = spRenderer.color;
			col.a= alpha;
			spRenderer.color = col;
		}
	}
}
