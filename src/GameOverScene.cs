/*
 * Game-over screen. Entering it deletes the checkpoint key, so the menu hides Continue and the
 * next run starts at the first level. Its buttons open store pages or load scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverScene : MonoBehaviour
{
	void Start ()
	{
		PlayerPrefs.DeleteKey ("checkPointPref");
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	//RateUS
	public void OnRateUsButtonDown ()
	{
		Application.OpenURL ("market://details?id=com.TorroRio.HorrorHouse2");
	}

	public void OnMoreApps (){
		Application.OpenURL ("market://details?id=com.TorroRio.TorroRio");
	}
	public void OnHomeButton ()
	{
		SceneManager.LoadScene (0);
	}

}
