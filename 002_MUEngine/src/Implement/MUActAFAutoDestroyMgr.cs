/*
 * Holds one lazily created shared list of actor effects, each wrapped with a delay, and advances
 * them with the frame's delta in Update, dropping entries that report invalid. OnDestroy
 * force-destroys the still-valid entries but leaves them in the list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MUEngine.Implement
{
	internal class MUActAFAutoDestroyMgr
	{
		static private	MUActAFAutoDestroyMgr	_instance;
		static public	MUActAFAutoDestroyMgr	Instance()
		{
			if( null == _instance )
			{
				_instance = new MUActAFAutoDestroyMgr();
			}
			return _instance;
		}

		public void AddActActorEffect(MUActActorEffect act,float fDelayTime)
		{
			MUActAFAutoDestroy auto = new MUActAFAutoDestroy(act,fDelayTime);
			mActList.Add(auto);
		}

		public void Update()
		{
			float fDeltaTime = Time.deltaTime;
			// Walking backwards lets RemoveAt(i) drop an entry without shifting entries not yet
			// visited.
			for (int i = mActList.Count-1; i >= 0 ; i--)
			{
				MUActAFAutoDestroy pAct = mActList[i];
				if (pAct.IsValid)
				{
					mActList[i].Update(fDeltaTime);
				}
				else
				{
					mActList.RemoveAt(i);
				}
			}
		}

		public  void OnDestroy()
		{
			// 销毁
			for (int i = mActList.Count-1; i >= 0; i--)
			{
				MUActAFAutoDestroy b = mActList[i];
				if (b.IsValid)
				{
					b.ForceDestory();
				}
			}
		}
		private List<MUActAFAutoDestroy> mActList = new List<MUActAFAutoDestroy>();

	}
}
