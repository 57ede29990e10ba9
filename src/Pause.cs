/*
 * Controls pause and game-over state. Pausing and game over set Time.timeScale to 0 and hide the
 * pause button and the controls. Every exit path sets the time scale back to 1 before resuming or
 * loading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Pause : MonoBehaviour
{
	public static Pause instance;
	public GameObject pause;
	public GameObject pausePanel;
	public GameObject gameoverPanel;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		pause.SetActive (true);
		pausePanel.SetActive (false);    
		gameoverPanel.SetActive (false);
	}

	public void PauseButton ()
	{
		Time.timeScale = 0f;
		pause.SetActive (false); 
		pausePanel.SetActive (true);
		PlayerUI_ControlsHide.ControlsHide.off();
	}

	public void ClosePauseButton ()
	{
		Time.timeScale = 1f;
		// Reusing Start resets the panels to the playing layout: the pause button is shown and
		// both panels are hidden.
		Start ();
		PlayerUI_ControlsHide.ControlsHide.Start();
	}

	public void HomeButton ()
	{
		Time.timeScale = 1f;

		SceneManager.LoadScene(0);
	}
	public void RestartButton ()
	{
		Time.timeScale = 1f;
		string currentScene = SceneManager.GetActiveScene ().name;
		SceneManager.LoadScene(currentScene);
	}
	public void GameOver ()
	{
		Time.timeScale = 0f;
		PlayerUI_ControlsHide.ControlsHide.off ();
		pause.SetActive (false);
		gameoverPanel.SetActive (true);
	}
}
