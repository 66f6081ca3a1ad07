/*
 * Lets only the 3x3 block of terrain renderers around the hero receive shadows. Update recomputes
 * that block only when the hero enters a new `size`-unit cell in this object's local XZ space.
 * During a story, every renderer receives shadows.
 */
using UnityEngine;

public class LieHuoTerrainBehaviour : MonoBehaviour
{
	public Transform hero;
	public int size;
	public int width;
	public int height;
	public Renderer[] Terrains;
	
	/// <summary>
	/// Starting at -1 makes the first Update differ from any cell of 0 or more, so _Update runs at
	/// once.
	/// </summary>
	int curX = -1, curY = -1;
	
	void Update()
	{
		if(hero == null)
			return;
		
		Vector3 pos = transform.InverseTransformPoint(hero.position);
		
		int x = (int)(pos.x / size);
		int y = (int)(pos.z / size);
		if(curX != x || curY != y)
		{
			curX = x;
			curY = y;
			
			_Update();
		}
	}
	
	public void _Update()
	{
		if(LightFaceEffect._isInStory)
		{
			for(int i = 0; i < Terrains.Length; ++i)
				SetRecieveShadow(Terrains[i], true);
		}
		else
		{
			for(int i = 0; i < Terrains.Length; ++i)
				SetRecieveShadow(Terrains[i], false);
			for(int j = curX-1; j <= curX+1; ++j)
			{
				for(int k = curY-1; k <= curY+1; ++k)
				{			
					// The grid is row-major, `width` renderers per row. Clamping repeats the
					// border cells, so at curX 0 the column j -1 maps to 0.
					SetRecieveShadow(Terrains[Mathf.Clamp(j, 0, width-1) + width * Mathf.Clamp(k, 0, height-1)], true);
				}
			}
		}
	}
	
	void SetRecieveShadow(Renderer r, bool flag)
	{
		if(r == null)
			return;
		
		r.receiveShadows = flag;
	}
}
