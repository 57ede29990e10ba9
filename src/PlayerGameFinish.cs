/*
 * Saves checkpoint progress when the player enters a trigger. Entering CheckPoint1 to CheckPoint4
 * stores that number under "checkPointPref" and calls levelmanage's matching method. Entering
 * "GameOver" loads scene index 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerGameFinish : MonoBehaviour {

	
	void OnTriggerEnter(Collider other) {
		
		
		
		if (other.gameObject .name == "CheckPoint1"){
		PlayerPrefs.SetInt("checkPointPref", 1);
		levelmanage.instance.check1();
		
		}
			
		if (other.gameObject .name == "CheckPoint2"){
		PlayerPrefs.SetInt("checkPointPref", 2);
		levelmanage.instance.check2();
		
		}
			
		if (other.gameObject .name == "CheckPoint3"){
		PlayerPrefs.SetInt("checkPointPref", 3);
		levelmanage.instance.check3();
		
		}
			
		if (other.gameObject .name == "CheckPoint4"){
		PlayerPrefs.SetInt("checkPointPref", 4);
		levelmanage.instance.check4();
		}
		
		if (other.gameObject .name == "GameOver")
		SceneManager.LoadScene(2);
			
		 
        	
    }
}
