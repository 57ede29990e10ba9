/*
 * Button handler that forwards to Fly on the shared ThirdPersonCharacter.TPC instance.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class Fly : MonoBehaviour {

	public void OnFlyButton(){
	
		ThirdPersonCharacter.TPC.Fly ();
	}
}
