/*
 * Declares an empty MonoBehaviour with no members in this namespace.
 */
using UnityEngine;
namespace AggregationAdsSDK
{
	public class AggregationVideoAdAndroid : MonoBehaviour
	{
	}
}
