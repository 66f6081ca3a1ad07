/*
 * A story subtitle event. On trigger it puts the player's name in place of the [HERO] marker in
 * its text and pushes its vertical offset to the subtitle widget. It copies that offset to and
 * from JsonAdvancedSubtitleEvent when saving and loading. By default both fades are short, and the
 * outline and shadow are a translucent black.
 */
using UnityEngine;
using MUGame.Story;

namespace MUModule.Story
{
	[FEvent(typeof(StoryUI), "文字/字幕", 11)]
	public class FAdvancedSubtitleEvent : FBaseTextEvent<SubtitleWidget>
	{
		private const string HERO_NAME_FLAG = "[HERO]";

		[SerializeField]
		private int _yOffset = 30;
		public int YOffset
		{
			get
			{
				return _yOffset;
			}
			set
			{
				_yOffset = value;
			}
		}

		protected override void SetDefaultValues()
		{
			base.SetDefaultValues ();

			// Both fades last 0.1 seconds, and the outline and shadow share one colour: black at
			// 75% alpha.
			FadeInTime = FadeOutTime = 0.1f;
			EnableShadow = EnableOutline = true;
			Color outlineColor = new Color (0, 0, 0, 0.75f);
			OutlineColor = outlineColor;
			ShadowColor = outlineColor;
		}

		protected override void OnTrigger (float timeSinceTrigger)
		{
			base.OnTrigger (timeSinceTrigger);

			if (!string.IsNullOrEmpty (Text) && Text.Contains (HERO_NAME_FLAG))
			{
				// 获取玩家名称
				string heroName = StoryCS2Lua.GetHeroName ();
				// Only the widget's text gets the name; Text itself keeps the marker, so it is
				// replaced again on each trigger.
				TextWidget.Text = Text.Replace (HERO_NAME_FLAG, heroName);
			}

			TextWidget.OffsetY = YOffset;
		}

		#region FEvent Json
		protected override System.Type OnGetJsonEventType ()
		{
			return typeof(JsonAdvancedSubtitleEvent);
		}

		protected override void OnSetValueToJsonEvnet (JsonEvent target)
		{
			base.OnSetValueToJsonEvnet (target);

			var jsonEvent = target as JsonAdvancedSubtitleEvent;
			jsonEvent.YOffset = YOffset;
		}

		protected override void OnGetValueFromJsonEvent (JsonEvent source)
		{
			base.OnGetValueFromJsonEvent (source);

			var jsonEvent = source as JsonAdvancedSubtitleEvent;
			YOffset = jsonEvent.YOffset;
		}
		#endregion
	}
}
