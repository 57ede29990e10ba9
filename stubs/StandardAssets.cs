// Stand-in for Unity's Standard Assets: the camera rigs and image effects are plain scripts that can be turned on
// and off; ThirdPersonCharacter is the player's character controller, with no physics simulation behind it.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	public class AutoCam : MonoBehaviour { }

	public class FreeLookCam : MonoBehaviour { }
}

namespace UnityStandardAssets.ImageEffects
{
	public class BloomOptimized : MonoBehaviour { }

	public class Antialiasing : MonoBehaviour { }
}

namespace UnityStandardAssets.Characters.ThirdPerson
{
	public class ThirdPersonCharacter : MonoBehaviour
	{
		public static ThirdPersonCharacter TPC;
		public bool moving;
		Vector3 last;

		void Awake()
		{
			TPC = this;
			last = transform.position;
		}

		// Moving while the position changed since the last frame.
		void Update()
		{
			moving = transform.position != last;
			last = transform.position;
		}

		public void Fly() => GetComponent<Rigidbody>().AddForce(new Vector3(0, 1, 0) * 500);
	}
}

namespace UnityStandardAssets.CrossPlatformInput
{
	// Imported by PlayerAttack.cs and not used: this type only makes the namespace resolve.
	class Unused { }
}
