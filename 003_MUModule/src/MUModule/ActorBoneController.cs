/*
 * Each LateUpdate, sets the bone's rotation to LookAtRotation turned by +90° about X and then -90°
 * about Y, blended in by BlendWeidght, which is clamped to 0..1. CurrentRotation applies the
 * inverse turns in reverse order, so it maps the bone's rotation back into LookAtRotation's frame.
 */
using UnityEngine;

namespace MUModule
{
	namespace Story
	{
		public class ActorBoneController : MonoBehaviour
		{
			private float _blendWeight = 1.0f;
			public Quaternion LookAtRotation
			{
				get;
				set;
			}

			public float BlendWeidght
			{
				get
				{
					return _blendWeight;
				}
				set
				{
					_blendWeight = Mathf.Clamp(value, 0.0f, 1.0f);
				}
			}

			public Quaternion CurrentRotation
			{
				get
				{
					Quaternion toMaxRotation = Quaternion.AngleAxis(-90, new Vector3(1, 0, 0));
					Quaternion rotation = Quaternion.AngleAxis(90, new Vector3(0, 1, 0));
					
					return transform.rotation * rotation * toMaxRotation;;
				}
			}
			
			void LateUpdate()
			{
				if(BlendWeidght == 0.0f)
				{
					return;
				}
				
				Quaternion toMaxRotation = Quaternion.AngleAxis(90, new Vector3(1, 0, 0));
				Quaternion rotation = Quaternion.AngleAxis (-90, new Vector3 (0, 1, 0));
				Quaternion rot = LookAtRotation * toMaxRotation * rotation;
				
				// A weight of exactly 1 assigns the target directly; for 0.5, Lerp moves the
				// rotation halfway from where it is now toward the target.
				if(BlendWeidght == 1.0f)
				{
					transform.rotation = rot;
				}
				else
				{
					transform.rotation = Quaternion.Lerp(transform.rotation, rot, BlendWeidght);
				}
			}
		}
	}
}
