using UnityEngine;

public class GateOpen : MonoBehaviour
{
	public bool unLocked;

	public AudioClip doorOpenSound;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter (Collider other)
	{
		// keyPick sets unLocked. Disabling the collider afterwards makes the sound and the open
		// trigger fire only once.
		if (other.gameObject.tag == "Player" && unLocked) {
			GetComponent<AudioSource>().PlayOneShot(doorOpenSound);
			GetComponent<Animator> ().SetTrigger ("open");
			GetComponent<BoxCollider>().enabled=false;
		}
	}
}
