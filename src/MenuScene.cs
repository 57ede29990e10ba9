/*
 * Drives the main menu: it switches between the menu and options panels and starts play either
 * fresh or from the saved checkpoint. Each button plays a click sound first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScene : MonoBehaviour
{
	public GameObject menuPanel;
	public GameObject optionsPanel;
	public GameObject continueButton;
	public AudioClip buttonSound;

	// Use this for initialization
	void Start ()
	{
		menuPanel.SetActive (true);
		optionsPanel.SetActive (false);
		// GetInt returns 0 for a missing key, so Continue appears only after a checkpoint of 1 or
		// higher has been saved.
		if (PlayerPrefs.GetInt ("checkPointPref") >= 1) {
			continueButton.SetActive(true);
		} else {
			continueButton.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update ()
	{	
	}

	public void OnOptionsButton ()
	{
		GetComponent<AudioSource>().PlayOneShot(buttonSound);
		menuPanel.SetActive (false);
		optionsPanel.SetActive (true);
	}

	public void OnOptionsBackButton ()
	{
		GetComponent<AudioSource>().PlayOneShot(buttonSound);
		menuPanel.SetActive (true);
		optionsPanel.SetActive(false);
	}

	public void OnPlayButton ()
	{
		GetComponent<AudioSource>().PlayOneShot(buttonSound);
		// Clearing the key makes the level manager in scene 1 start at the first level.
		// OnContinueButton keeps the key, so the checkpoint is restored.
		PlayerPrefs.DeleteKey ("checkPointPref");
		
		SceneManager.LoadScene (1);
	}

	public void OnContinueButton ()
	{
		GetComponent<AudioSource>().PlayOneShot(buttonSound);
		SceneManager.LoadScene (1);
	}
	
	public void OnQuitButton ()
	{
		GetComponent<AudioSource>().PlayOneShot(buttonSound);
		Application.Quit ();
	}
}
