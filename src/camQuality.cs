using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class camQuality : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// A missing "qual" key reads as 0, so bloom and antialiasing default to off. Any non-zero
		// value enables both.
		if(PlayerPrefs.GetFloat("qual")==0){
			gameObject.GetComponent<BloomOptimized>().enabled=false;
			gameObject.GetComponent<Antialiasing>().enabled=false;
		}
		else
		{
			gameObject.GetComponent<BloomOptimized>().enabled=true;
			gameObject.GetComponent<Antialiasing>().enabled=true;
		}
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
