using UnityEngine;
using UnityEngine.UI;

public class healthUp : MonoBehaviour
{
	public PlayerAttack playerattack;
	public Text healthCounttxt;
	/// <summary>
	/// Static, so the count is shared by every instance and kept across scene loads.
	/// </summary>
	public static int healthCount;


	// Use this for initialization
	void Start ()
	{
		playerattack = GameObject.FindWithTag ("Player").GetComponent<PlayerAttack> ();

	}
	
	// Update is called once per frame
	void Update ()
	{
		healthCounttxt.text = healthCount.ToString ();

	}
	//health button
	public void OnHealthButton ()
	{
		// Spends a charge only when at least one is left, and refills the player's bar to full.
		if (healthCount > 0) {
			playerattack.healthBar.fillAmount = 1;
			healthCount--;
		}
	}
}
