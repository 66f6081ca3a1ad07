/*
 * Keeps one lazily created GameObject that holds registered IMUControlView objects and places each
 * one under its own transform, ignoring nulls and duplicates. Each frame, LateUpdate forwards
 * LateUpdate to valid views and drops null or invalid ones, calling OnDestroy on those that are
 * not null. When the root itself is destroyed, it calls OnDestroy on each remaining view and
 * destroys that view's GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class MUControlViewRoot  : MonoBehaviour
{
	static MUControlViewRoot _instance = null;
	public static MUControlViewRoot Instance
	{
		get
		{
			if(_instance == null)
			{
				GameObject ctrlViewRoot = new GameObject("MUCtrlViewRoot");
				_instance = ctrlViewRoot.AddComponent<MUControlViewRoot>();
			}
			
			return _instance;
		}
	}
	
	List<IMUControlView> allCtrlView = new List<IMUControlView>();
	
	
	public void RegisterControlView(IMUControlView ctrlView)
	{
		if(ctrlView == null)
		{
			return;	
		}
		
		if(allCtrlView.Contains(ctrlView) == false)
		{
			ctrlView.gameObject.transform.SetParent(transform);
			allCtrlView.Add(ctrlView);	
		}
	}
	
	public void UnregisterControlView(IMUControlView ctrlView)
	{
		allCtrlView.Remove(ctrlView);
	}
	
	void LateUpdate()
	{
		// Walking backwards lets RemoveAt drop an entry without shifting the entries still to be
		// visited.
		for(int i = allCtrlView.Count - 1; i >= 0; i--)
		{
			IMUControlView ctrlView = allCtrlView[i];
		
			if(ctrlView == null || ctrlView.IsValid == false)
			{
				allCtrlView.RemoveAt(i);
				
				if(ctrlView != null)
				{
					ctrlView.OnDestroy();
				}
			}
			else
			{
				ctrlView.LateUpdate();
			}
		}
	}
	
	void OnDestroy()
	{
		for(int i = allCtrlView.Count - 1; i >= 0; i--)
		{
			IMUControlView ctrlView = allCtrlView[i];
			if(ctrlView != null)
			{
				ctrlView.OnDestroy();
				DestroyImmediate(ctrlView.gameObject);
			}
		}
		allCtrlView.Clear();
	}
}
