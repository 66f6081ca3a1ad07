/*
 * Saved form of FHeroHideWeaponEvent, with no fields of its own.
 */
using System;

namespace MUModule.Story
{
	internal class JsonHeroHideWeaponEvent : JsonEvent
	{
		public override System.Type GetFEventType ()
		{
			return typeof(FHeroHideWeaponEvent);
		}
	}
}
