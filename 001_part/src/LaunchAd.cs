/*
 * Requests an interstitial ad through JCBridge as soon as the object starts.
 */
using UnityEngine;

[System.Serializable]
public class LaunchAd : MonoBehaviour
{

    public void Start ()
	{
		JCBridge.LaunchAdInterstitial();
	}
}
