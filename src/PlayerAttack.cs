/*
 * Drives the player's aiming, shooting, health and pickups. Each frame, while the third-person
 * character is not moving, the body and bullet spawn point turn to face the camera, and Fire1 sets
 * the animator's attack trigger. Bullet spawns the projectile. Enemy bullets drain the health bar,
 * and an empty bar calls game over on Pause.instance.
 */
using UnityEngine;
using UnityEngine.UI;// to use Image
using UnityEngine.SceneManagement;//to use scene manager
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Characters.ThirdPerson;




public class PlayerAttack : MonoBehaviour {

	public Transform BulletPoint;
	public Rigidbody Bulletprefab;
	public bool nearEnemy;
	public Transform Cam;
	public Transform camPivot;
	public Image healthBar;
	public AudioClip spell;
	public AudioClip healthPick;
	public Animator bloodAnim;

	
	 



	void Start () {
		
	}
	
	
	void Update () {
		if (ThirdPersonCharacter.TPC.moving==false){
		// Pitch comes from the pivot and yaw from the camera, so shots follow the view, while the
		// body takes only yaw and stays upright.
		BulletPoint.transform.eulerAngles = new Vector3 (camPivot.eulerAngles.x, Cam.eulerAngles.y,0);
		transform.eulerAngles = new Vector3 (0, Cam.eulerAngles.y, 0);
		}

		if (Input.GetButtonDown("Fire1"))
		{
			
			OnAttackButton();
		
		}

	}
	public void OnAttackButton()
	{
		// Only starts the animation; no projectile is created here.
		GetComponent<Animator>().SetTrigger("attack");
	}

	public void Bullet() 
	{
		GetComponent<AudioSource>().PlayOneShot(spell);
		Rigidbody bulletClone = Instantiate (Bulletprefab, BulletPoint.position, BulletPoint.rotation);
		// A single push of 300 along the spawn point's forward, so launch speed depends on the
		// prefab's mass.
		bulletClone.AddForce(BulletPoint.forward * 300f );

		transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);

		
	}
	private	void OnCollisionEnter(Collision other)
	{
		
		if (other.gameObject.tag == "EnemyBullet")
		{
			// Each hit removes a tenth of a full bar.
			healthBar.fillAmount -= 0.1f;
			if (healthBar.fillAmount == 0)
			{
				
				Pause.instance.GameOver();
				
			}
		}
	}

	private void OnTriggerEnter(Collider other) 
	{
		if (other.gameObject.tag == "health")
		{
			 GetComponent<AudioSource>().PlayOneShot(healthPick);
			Destroy(other.gameObject);
			healthUp.healthCount ++;
			
		}
		// Matched by name, not tag; the else-if chains only to this check.
		if (other.gameObject .name == "key")
		{
			GetComponent<AudioSource>().PlayOneShot(healthPick);
			Destroy(other.gameObject);
		}
		
		else if (other.gameObject .tag == "EnemyBullet")
		{
			
			//blood effect
			bloodAnim.SetTrigger("show");
			healthBar.fillAmount -= 0.1f;
			if (healthBar.fillAmount == 0)
			{
				Pause.instance.GameOver();
				// The ad plays only on this trigger path.
				UnityAds.unityAds.showVideoAd();
			}
		}
 	}
	 private void OnTriggerExit(Collider other) 
	 {
		 if (other.gameObject .tag == "Enemy")
		{
			nearEnemy = false;
		}
		
	 }
	
}
