/*
 * Initializes Unity Ads in test mode on Awake. It exposes itself through a static field so other
 * scripts can call showVideoAd.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class UnityAds : MonoBehaviour
{
	public static UnityAds unityAds;
	string gameID;

	void Awake ()
	{
		unityAds = this;
		gameID = "YOUR_UNITY_ADS_GAME_ID";
		Advertisement.Initialize (gameID, true);
	}
	public void showVideoAd()
	{
		if(Advertisement.IsReady())
		{
			Advertisement.Show();
		}
	}
}
