/*
 * Shows a cross-promotion panel twelve seconds after start. The other handlers open store pages
 * through Application.OpenURL.
 */
using UnityEngine;
using System.Collections;

public class RateUs : MonoBehaviour
{
	public GameObject gameInstall;
	// Use this for initialization
	void Start ()
	{
		gameInstall.SetActive (false);
		StartCoroutine (wait());
	}

	IEnumerator wait()
	{
		yield return new WaitForSeconds (12);
		gameInstall.SetActive (true);
	}
	public void CloseButton()
	{
		gameInstall.SetActive (false);
		// Calling Start again hides the panel and begins a fresh 12-second wait, so the panel
		// reappears after every close.
		Start ();
	}
	//Installs
	public void InstallHorrorHouse2 ()
	{
		Application.OpenURL ("market://details?id=com.TorroRio.HorrorHouse2");
	}
	public void InstallHorrorSurvival ()
	{
		Application.OpenURL ("market://details?id=com.TorroRio.HorrorSurvival&hl=en");
	}

	//RateUS
	public void OnRateUsButtonDown ()
	{
		Application.OpenURL ("market://details?id=com.TorroRio.HorrorHouse2");
	}

	public void OnMoreApps (){
		Application.OpenURL ("market://details?id=com.TorroRio.TorroRio");
	}
}
