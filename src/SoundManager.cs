/*
 * Keeps one sound player alive across scene loads. The first instance claims the singleton and
 * survives loading, and a later copy, such as one a reloaded title brings, destroys itself. Music
 * loops on one AudioSource and effects play as one-shots on a second. Both are skipped while the
 * saved flag is 0, which updateSoundFlg flips and stores.
 */
using UnityEngine;
using Welletec.Singleton;

//BGM・SE管理
public class SoundManager : SingletonMono<SoundManager>
{
	//音OnOff 1:On 0:Off
	public static int soundOnFlg = 1;

	public SoundVolume volume = new SoundVolume();
	public AudioClip[] BGM;	//0:タイトル 1:ゲーム 3:ボーナス
	public AudioClip[] SE;	//Define.SE_*の順

	private AudioSource bgmSource;
	private AudioSource seSource;

	// シーンに置かれたものはOnSingletonInitが呼ばれないのでここで初期化
	void Awake()
	{
		if (mInstance != null && mInstance != this)
		{
			//タイトル再読み込み時の2つ目は消す
			Destroy(gameObject);
			return;
		}
		mInstance = this;
		DontDestroyOnLoad(gameObject);

		soundOnFlg = PlayerPrefs.GetInt(Common.Define.UD_SOUND_FLG, 1);
		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.loop = true;
		seSource = gameObject.AddComponent<AudioSource>();
	}

	protected override void OnDestroy()
	{
		// Only the owning instance clears the singleton, so a destroyed duplicate leaves the live
		// one registered.
		if (mInstance == this) base.OnDestroy();
	}

	public void updateSoundFlg()
	{
		soundOnFlg = soundOnFlg == 1 ? 0 : 1;
		PlayerPrefs.SetInt(Common.Define.UD_SOUND_FLG, soundOnFlg);
	}

	public void PlayBGM(int idx)
	{
		if (soundOnFlg != 1) return;
		bgmSource.clip = BGM[idx];
		// Mute wins over the stored levels and gives volume 0.
		bgmSource.volume = volume.Mute ? 0 : volume.BGM;
		bgmSource.Play();
	}

	public void PlaySE(int idx)
	{
		if (soundOnFlg != 1) return;
		seSource.PlayOneShot(SE[idx], volume.Mute ? 0 : volume.SE);
	}

	public void StopBGM()
	{
		bgmSource.Stop();
	}
}
