using UnityEngine;

public class Bullet : MonoBehaviour
{
	public GameObject Hitpref;

	// Use this for initialization
	void Start ()
	{
		// A bullet that hits nothing removes itself two seconds after spawning.
		Destroy (gameObject, 2);
	}

	// Update is called once per frame
	void Update ()
	{

	}

	void OnCollisionEnter (Collision other)
	{
		// The hit effect is spawned at the bullet's position before the bullet is destroyed.
		GameObject hitEffect = Instantiate (Hitpref, transform.position, Quaternion.identity);
		hitEffect.transform.position = transform.position;
		Destroy (gameObject);
	}
}
