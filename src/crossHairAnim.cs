/*
 * Fires the Animator's anim trigger every five seconds. The coroutine calls Start again to queue
 * the next wait.
 */
using UnityEngine;
using System.Collections;

public class crossHairAnim : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(wait());
	}

	IEnumerator wait()
	{
		yield return new WaitForSeconds(5);
		GetComponent<Animator>().SetTrigger("anim");
		Start ();
	}
}
