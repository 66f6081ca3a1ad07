/*
 * Shows a named UI through StoryCS2Lua when the event triggers, passing DisplayParam, and hides it
 * on finish or stop. Preloading shows the UI and hides it at once, then calls back. UIName and
 * DisplayParam are saved to and loaded from JsonShowUIEvent. An empty UIName turns each show and
 * hide call into a no-op.
 */
using System;
using UnityEngine;
using MUGame.Story;

namespace MUModule.Story
{
	[FEvent(typeof(StoryUI), "显示指定UI", 21)]
	public class FShowUIEvent : FPreloadEvent
	{
		[SerializeField]
		private string _uiName = string.Empty;
		public string UIName
		{
			get
			{
				return _uiName;
			}
			set
			{
				_uiName = value;
			}
		}

		[SerializeField]
		private string _displayParam = string.Empty;
		public string DisplayParam
		{
			get
			{
				return _displayParam;
			}
			set
			{
				_displayParam = value;
			}
		}

		public override string Text 
		{
			get 
			{
				return string.Format ("显示UI：[{0}], 参数：[{1}]", UIName, DisplayParam);
			}
		}

		protected override void OnStartPreload (Action loadedCallback )
		{
			if (!string.IsNullOrEmpty (UIName)) 
			{
				// Show followed at once by Hide leaves the UI hidden after preloading.
				StoryCS2Lua.ShowUI (UIName, DisplayParam);
				StoryCS2Lua.HideUI (UIName);
			}

			// The callback runs synchronously, whether or not UIName is set.
			if (null != loadedCallback) loadedCallback ();
		}

		protected override void OnTrigger( float timeSinceTrigger )
		{
			if (!string.IsNullOrEmpty (UIName)) 
			{
				StoryCS2Lua.ShowUI (UIName, DisplayParam);
			}
		}

		protected override void OnFinish()
		{
			if (!string.IsNullOrEmpty (UIName)) 
			{
				StoryCS2Lua.HideUI (UIName);
			}
		}

		protected override void OnStop()
		{
			base.OnStop ();

			if (!string.IsNullOrEmpty (UIName)) 
			{
				StoryCS2Lua.HideUI (UIName);
			}
		}


		#region FEvent Json
		protected override Type OnGetJsonEventType ()
		{
			return typeof(JsonShowUIEvent);
		}

		protected override void OnSetValueToJsonEvnet (JsonEvent target)
		{
			base.OnSetValueToJsonEvnet (target);

			var jsonEvent = target as JsonShowUIEvent;
			jsonEvent.UIName = UIName;
			jsonEvent.DisplayParam = DisplayParam;
		}

		protected override void OnGetValueFromJsonEvent (JsonEvent source)
		{
			base.OnGetValueFromJsonEvent (source);

			var jsonEvent = source as JsonShowUIEvent;
			UIName = jsonEvent.UIName;
			DisplayParam = jsonEvent.DisplayParam;
		}
		#endregion
	}
}
