/*
 * Converts float arrays and comma-separated strings into Unity vectors, and rotates a direction by
 * Euler angles. All helpers are static. The rotation helper reuses one static matrix between calls
 * instead of building a new one each time.
 */
using UnityEngine;
using MUEngine;

namespace MUGame
{
	public class VectorUtil
	{
		static public Vector3 ArrayToV3(float[] poses)
		{
			// Extra elements beyond the third are ignored. Fewer than three elements give
			// Vector3.zero.
			if(poses.Length>=3)
			{
				return new Vector3(poses[0], poses[1], poses[2] );
			}
			else
			{
				return Vector3.zero;
			}
		}

		private static	Matrix4x4 mat = new Matrix4x4() ;
		public static Vector3 GetRotateDir( float x , float y , float z , Vector3 src )
		{
			// The matrix has no translation and unit scale, so MultiplyVector applies only the
			// rotation. The result is then normalised to unit length.
			mat.SetTRS(Vector3.zero , Quaternion.Euler(x, y, z) ,Vector3.one) ;
			Vector3 dest = mat.MultiplyVector(src) ;
			dest.Normalize() ;
			return dest ;
		}

		static public Vector3 StringToVector3(string str)
		{
			if(string.IsNullOrEmpty(str))
				return Vector3.zero;
			
			// "1,2,3" gives (1, 2, 3). Any other item count returns zero, while a non-numeric item
			// makes float.Parse throw.
			string[] items=str.Split(',');
			if(items.Length!=3)
				return Vector3.zero;
			float x=float.Parse(items[0]);
			float y=float.Parse(items[1]);
			float z=float.Parse(items[2]);
			return new Vector3(x, y, z);
		}
		static public Vector2 StringToVector2(string str)
		{
			if(string.IsNullOrEmpty(str))
				return Vector2.zero;
			
			string[] items=str.Split(',');
			if(items.Length!=2)
				return Vector2.zero;
			float x=float.Parse(items[0]);
			float y=float.Parse(items[1]);
			return new Vector2(x, y);
		}
	}
}
