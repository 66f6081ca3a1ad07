/*
 * Spins its object in fixed steps: for every 0.1 seconds of accumulated time it turns the object
 * by -30 degrees about z. The timer restarts whenever the component is enabled.
 */
using UnityEngine;

namespace MUModule.Story
{
	internal class StoryLoadingImageRotator : MonoBehaviour
	{
		private float timerCount = 0f;

		void OnEnable()
		{
			timerCount = 0f;
		}
		
		void Update()
		{
			timerCount += Time.deltaTime;
			if(timerCount > 0.1f)
			{
				Vector3 rotationValue = transform.rotation.eulerAngles;
				rotationValue.z -= 30f;
				transform.rotation = Quaternion.Euler(rotationValue);

				// Subtracting 0.1 instead of zeroing keeps the leftover time, but at most one step
				// happens per frame, even after a long frame.
				timerCount -= 0.1f;
			}
		}
	}
}
