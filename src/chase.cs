/*
 * Controls a melee chaser. Each frame it turns toward the player and walks until it is about two
 * units away, then attacks; animation callbacks switch a damage collider on and off. Bullets make
 * it chase at any range and kill it after BulletsHits hits.
 */
using UnityEngine;
using System.Collections;

public class chase : MonoBehaviour
{

	public Transform player;
	private Animator anim;
	public float hitDist = 10f;
	public int BulletsHits=2;
	public GameObject killCollider;
	int hitCount;
	/// <summary>
	/// The first bullet hit sets this and nothing clears it, so a shot enemy keeps chasing from any
	/// distance.
	/// </summary>
	bool bulletHitted;

	public AudioClip attack;
	public AudioClip footStep;
	public AudioClip die;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator> ();
		killCollider.GetComponent<BoxCollider> ().enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 dir = player.position - transform.position;
		float angle = Vector3.Angle (dir, transform.forward);

		// && binds tighter than ||, so the chase runs either when the player is in range or once a
		// bullet has hit.
		if (Vector3.Distance (player.position, transform.position) < hitDist && angle < 360 || bulletHitted) {
			// Flattening dir keeps the turn horizontal and makes the distance check below ignore
			// height.
			dir.y = 0;

			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (dir), 0.05f);

			anim.SetBool ("isIdle", false);

			if (dir.magnitude > 2) {
				transform.Translate (0, 0, 0.05f);
				anim.SetBool ("isWalking", true);
				anim.SetBool ("isAttacking", false);
			} else {
				anim.SetBool ("isAttacking", true);
				anim.SetBool ("isWalking", false);
			}
		} else {
			anim.SetBool ("isIdle", true);
			anim.SetBool ("isAttacking", false);
			anim.SetBool ("isWalking", false);
		}
	}

	void kill ()
	{
		GetComponent<AudioSource>().PlayOneShot(attack);
		killCollider.GetComponent<BoxCollider> ().enabled = true;
	}

	void killOff ()
	{
		killCollider.GetComponent<BoxCollider> ().enabled = false;
	}

	void step ()
	{
		GetComponent<AudioSource>().PlayOneShot(footStep);
	}

	void OnCollisionEnter (Collision other)
	{
		if (other.gameObject.tag == "Bullet") {
			bulletHitted=true;
			hitCount++;
			// With BulletsHits at 2, the first hit plays the hit reaction and the second starts
			// the death.
			if (hitCount < BulletsHits) {
				anim.SetTrigger ("hit");
			}
			if (hitCount == BulletsHits) {
				GetComponent<AudioSource>().PlayOneShot(die);
				killCollider.SetActive(false);
				GetComponent<chase>().enabled=false;
				GetComponent<CapsuleCollider>().enabled=false;
				anim.SetTrigger ("dead");
				StartCoroutine (wait());
			}

		}
	}

	IEnumerator wait ()
	{
		yield return new WaitForSeconds (3);
		Destroy (gameObject);
	}
}
