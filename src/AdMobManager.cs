/*
 * Declares an empty MonoBehaviour that has no fields and no logic.
 */
using UnityEngine;
using UnityEngine.UI;
using Ads;
using NADS;

public class AdMobManager : MonoBehaviour
{


}
