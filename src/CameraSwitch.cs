/*
 * Toggles the camera rig between its free-look and auto-follow controllers from a UI button, and
 * swaps the button sprite to match. Start always begins in free-look.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public class CameraSwitch : MonoBehaviour
{
	public Sprite Camera;
	public Sprite Camera2;
	public UnityEngine.UI.Image CamButton;
	public GameObject MainCamParent;
	/// <summary>
	/// True means the next press switches to AutoCam. Start never sets it, so its inspector value
	/// decides what the first press does.
	/// </summary>
	public bool Switch;
	// Use this for initialization
	void Start ()
	{
		CamButton.sprite = Camera2;
		MainCamParent.GetComponent<AutoCam> ().enabled = false;
		MainCamParent.GetComponent<FreeLookCam> ().enabled = true;
	}

	public void CamSwitch ()
	{
		if (Switch) {
			CamButton.sprite = Camera;
			MainCamParent.GetComponent<AutoCam> ().enabled = true;
			MainCamParent.GetComponent<FreeLookCam> ().enabled = false;
			Switch = false; 
			// The return stops the second check from seeing the flag that was just cleared and
			// switching straight back.
			return;
		}

		if (Switch == false) {
			CamButton.sprite = Camera2;
			MainCamParent.GetComponent<AutoCam> ().enabled = false;
			MainCamParent.GetComponent<FreeLookCam> ().enabled = true;
			Switch = true;
		}
	}
}
