/*
 * Shows a frame-rate label. The Start coroutine samples 1/deltaTime a tenth of a second into each
 * cycle, so frames of 0.02 s read 50, and OnGUI draws the latest text.
 */
using UnityEngine;
using System.Collections;

public class Fps : MonoBehaviour
{
		private float count;
		private string label = string.Empty;

		private IEnumerator Start()
		{
			GUI.depth = 2;
				while (true)
				{
						if (Time.timeScale == 1)
						{
								yield return new WaitForSeconds(0.1f);
								count = (1 / Time.deltaTime);
								label = "FPS :" + Mathf.Round(count);
						}
						else
						{
								label = "Pause";
						}
						yield return new WaitForSeconds(0.5f);
				}
		}

		private void OnGUI()
		{
			GUI.Label(new Rect(5, 40, 100, 25), label);
		}
}
