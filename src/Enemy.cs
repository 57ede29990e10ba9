/*
 * Runs a ranged enemy. A trigger volume marks the Player as in or out of sight, which makes the
 * enemy face it and sets the combat animator flags. Bullet collisions drain a health bar until the
 * enemy dies.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
	/// <summary>
	/// Only the trigger callbacks set this. Update reads it to decide whether to face the player.
	/// </summary>
	bool playerInSight;
	private Animator anim;
	public UnityEngine.UI.Image healthBar;
	public float bulletHit;
	public Transform enemyBulletPoint;
	public Rigidbody enemyBulletprefab;

	public AudioClip fireSpell;
	public AudioClip dead;
	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (playerInSight) {
			transform.LookAt (GameObject.FindWithTag ("Player").transform);
		}

	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player") {
			playerInSight = true;
			anim.SetBool ("idle_combat", true);
			anim.SetBool ("idle_normal", false);
			anim.SetBool ("attack_short_001", true);
			
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag == "Player") {
			playerInSight = false;
			anim.SetBool ("idle_combat", false);
			anim.SetBool ("idle_normal", true);
			anim.SetBool ("attack_short_001", false);
		}
	}

	void OnCollisionEnter (Collision other)
	{
		if (other.gameObject.tag == "Bullet") {
			// Each bullet removes 1/bulletHit of the bar, so bulletHit is the number of hits
			// needed to kill. With 4, the fill goes 0.75, 0.5, 0.25, 0.
			healthBar.fillAmount -= 1 / bulletHit;
			if(healthBar.fillAmount==0){

				GetComponent<AudioSource>().PlayOneShot(dead);
				// Disabling the collider stops further hits. Destroy waits six seconds, which
				// leaves time for the death sound and animation.
				GetComponent<CapsuleCollider>().enabled=false;
				anim.SetBool ("idle_combat", true);
				anim.SetBool ("idle_normal", false);
				anim.SetBool("dead",true);
				Destroy(gameObject,6);
			}
		}
	}

	void BulletAttack()
	{
		GetComponent<AudioSource>().PlayOneShot(fireSpell);
		Rigidbody bulletInstance = Instantiate (enemyBulletprefab, enemyBulletPoint.position, enemyBulletPoint.rotation);
		bulletInstance.AddForce (enemyBulletPoint.forward * 200);
	}
}
