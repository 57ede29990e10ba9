/*
 * Chooses which level object is active. Start shows the first level, then for a saved checkpoint n
 * from 1 to 4 it shows levels[n] and moves the player to checkPoints[n-1]. The check methods
 * switch levels without moving the player.
 */
using UnityEngine;

public class levelmanage : MonoBehaviour
{
	public static levelmanage instance;
	public Transform Player;
	public GameObject[] levels;
	public Transform[] checkPoints;
	/// <summary>
	/// Setting instance in Awake makes it available before any Start runs.
	/// </summary>
	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{

		foreach(GameObject level in levels)
		{
			level.SetActive(false);
		}

		levels[0].SetActive(true);

		// Example: a saved value of 2 activates levels[2] and places the player at checkPoints[1].
		// A value of 0 or above 4 leaves levels[0] active.
		if(PlayerPrefs.GetInt("checkPointPref")==1)
		{
			foreach(GameObject level in levels)
			{
				level.SetActive(false);
			}
			
			levels[1].SetActive(true);
			Player.position=checkPoints[0].position;
			Player.rotation=checkPoints[0].rotation;
		}
		if(PlayerPrefs.GetInt("checkPointPref")==2)
		{
			foreach(GameObject level in levels)
			{
				level.SetActive(false);
			}
			
			levels[2].SetActive(true);
			Player.position=checkPoints[1].position;
			Player.rotation=checkPoints[1].rotation;
		}
		if(PlayerPrefs.GetInt("checkPointPref")==3)
		{
			foreach(GameObject level in levels)
			{
				level.SetActive(false);
			}
			
			levels[3].SetActive(true);
			Player.position=checkPoints[2].position;
			Player.rotation=checkPoints[2].rotation;
		}
		if(PlayerPrefs.GetInt("checkPointPref")==4)
		{
			foreach(GameObject level in levels)
			{
				level.SetActive(false);
			}
			
			levels[4].SetActive(true);
			Player.position=checkPoints[3].position;
			Player.rotation=checkPoints[3].rotation;
		}
	
	}

	/// <summary>
	/// Shows only levels[1]. It neither moves the player nor saves checkPointPref.
	/// </summary>
	public void check1 ()
	{
		foreach(GameObject level in levels)
		{
			level.SetActive(false);
		}
		
		levels[1].SetActive(true);
	}
	public void check2 ()
	{
		foreach(GameObject level in levels)
		{
			level.SetActive(false);
		}

		levels[2].SetActive(true);
	}
	public void check3 ()
	{
		foreach(GameObject level in levels)
		{
			level.SetActive(false);
		}

		levels[3].SetActive(true);
	}
	public void check4 ()
	{
		foreach(GameObject level in levels)
		{
			level.SetActive(false);
		}

		levels[4].SetActive(true);
	}
}
