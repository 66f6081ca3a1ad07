/*
 * A centred-text story event. After the base trigger it sets the widget's vertical offset and
 * width, which defaults to 840. Both values are saved to and loaded from JsonCenterTextEvent.
 */
using MUEngine;
using UnityEngine;

namespace MUModule.Story
{
	[FEvent(typeof(StoryUI), "文字/居中文本", 12)]
	public class FCenterTextEvent : FBaseTextEvent<CenterTextWidget>
	{
		[SerializeField]
		private float _offsetY = 0;
		public float OffsetY
		{
			get
			{
				return _offsetY;
			}
			set
			{
				_offsetY = value;
			}
		}

		[SerializeField]
		private float _textWidth = 840f;
		public float Width
		{
			get
			{
				return _textWidth;
			}
			set
			{
				_textWidth = value;
			}
		}

		protected override void OnTrigger (float timeSinceTrigger)
		{
			base.OnTrigger (timeSinceTrigger);

			// These are applied on every trigger, so a change to OffsetY or Width shows the next
			// time the event fires.
			TextWidget.OffsetY = OffsetY;
			TextWidget.Width = Width;
		}

		#region FEvent Json
		protected override System.Type OnGetJsonEventType ()
		{
			return typeof(JsonCenterTextEvent);
		}

		protected override void OnSetValueToJsonEvnet (JsonEvent target)
		{
			base.OnSetValueToJsonEvnet (target);

			var jsonEvent = target as JsonCenterTextEvent;
			jsonEvent.OffsetY = OffsetY;
			jsonEvent.Width = Width;
		}


		protected override void OnGetValueFromJsonEvent (JsonEvent source)
		{
			base.OnGetValueFromJsonEvent (source);		

			var jsonEvent = source as JsonCenterTextEvent;
			OffsetY = jsonEvent.OffsetY;
			Width = jsonEvent.Width;
		}
		#endregion
	}
}
