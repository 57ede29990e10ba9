using UnityEngine;

public class keyPick : MonoBehaviour
{
	public GateOpen gate;
	public AudioClip KeyPickSound;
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
		if (other.gameObject.tag == "Player") {
			GetComponent<AudioSource>().PlayOneShot(KeyPickSound);
			gate.unLocked = true;
			// The 1-second delay lets the pickup sound on this object's AudioSource play before
			// the object is removed.
			Destroy (gameObject, 1);
		}
	}
}
