/*
 * Plays the footstep clip once on this object's AudioSource whenever Foot is invoked.
 */
using UnityEngine;

public class FootSteps : MonoBehaviour
{
	public AudioClip FootSound;
	void Foot()
	{
		GetComponent<AudioSource>().PlayOneShot(FootSound);
	}
}
