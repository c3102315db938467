/*
 * When its GameObject starts in Unity, prompts the shared Welletec8ADS instance to ready banner
 * ads first, then video ads.
 */
using UnityEngine;

public class AdMob : MonoBehaviour
{
    void Start()
    {
        Welletec.Singleton.SingletonMono<Welletec8ADS>.Instance.BannerReady();
        Welletec.Singleton.SingletonMono<Welletec8ADS>.Instance.ReadyVideoAdReady();
    }

    void RequestBanner()
    {
    }
}
