/*
 * Fades a scene-name image in and out through the shared SceneNameWidget. On trigger it enables
 * the widget with the sprite named by SpriteAssetName, and each update sets the image alpha from
 * the fade percent. Finish or stop disables the widget and releases the asset. As an IPreloadEvent
 * it loads the sprite ahead of time, releases it right away and then calls back. The asset name
 * and both fade times are saved to and loaded from JsonShowSceneNameEvent.
 */
using System;
using MUEngine;
using UnityEngine;

namespace MUModule.Story
{
	/// <summary>
	/// 显示场景名称
	/// </summary>
	[FEvent(typeof(StoryUI), "图片/场景名称", 22)]
	public class FShowSceneNameEvent : FFadeInOutEvent, IPreloadEvent
	{
		[SerializeField]
		private string _spriteAssetName = string.Empty;
		public string SpriteAssetName
		{
			get
			{
				return _spriteAssetName;
			}
			set
			{
				_spriteAssetName = value;
			}
		}

		/// <summary>
		/// Text reports the asset name rather than any displayed text.
		/// </summary>
		public override string Text 
		{
			get 
			{
				return SpriteAssetName;
			}
		}

		/// <summary>
		/// The widget is fetched from StoryUIManager on every access rather than cached.
		/// </summary>
		private SceneNameWidget TheWidget
		{
			get
			{
				return StoryUIManager.Instance.GetSingleton<SceneNameWidget>(true);
			}
		}

		protected override void SetDefaultValues ()
		{
			base.SetDefaultValues ();

			FadeInTime = 1.0f;
			FadeOutTime = 1.0f;
		}

		#region 预加载

		#region 通过继承IPreloadEvent接口实现预加载
		public bool HasPreloadTriggered
		{
			get;
			set;
		}

		public float PreloadTimespan
		{
			get
			{
				// Fixed at 2 seconds for every instance.
				return 2f;
			}
		}

		public void StartPreload(Action loadedCallback = null)
		{
			MURoot.ResMgr.GetAsset (SpriteAssetName, (string name, UnityEngine.Object obj) => {
				MURoot.ResMgr.ReleaseAsset( name, obj );
				MUUtility.SafeInvoke( loadedCallback );
			});
		}
		#endregion

		#endregion

		protected override void OnTrigger( float timeSinceTrigger )
		{
			// With no asset name the widget is neither enabled nor given an image.
			if (string.IsNullOrEmpty (SpriteAssetName))
				return;

			TheWidget.Enable = true;
			TheWidget.SetImage (SpriteAssetName);
		}

		protected override void OnUpdateEvent( float timeSinceTrigger )
		{
			TheWidget.ImageAlpha = GetFadePercent (timeSinceTrigger);
		}

		protected override void OnFinish ()
		{
			TheWidget.Enable = false;
			TheWidget.ReleaseAsset ();
		}

		protected override void OnStop ()
		{
			TheWidget.Enable = false;
			TheWidget.ReleaseAsset ();

			// Only OnStop clears HasPreloadTriggered; OnFinish leaves it as it was.
			HasPreloadTriggered = false;
		}

		#region FEvent Json

		protected override System.Type OnGetJsonEventType ()
		{
			return typeof(JsonShowSceneNameEvent);
		}

		protected override void OnSetValueToJsonEvnet (JsonEvent target)
		{
			base.OnSetValueToJsonEvnet (target);

			var jsonEvent = target as JsonShowSceneNameEvent;
			jsonEvent.SpriteAssetName = SpriteAssetName;
			jsonEvent.FadeInTime = FadeInTime;
			jsonEvent.FadeOutTime = FadeOutTime;
		}

		protected override void OnGetValueFromJsonEvent (JsonEvent source)
		{
			base.OnGetValueFromJsonEvent (source);

			var jsonEvent = source as JsonShowSceneNameEvent;
			SpriteAssetName = jsonEvent.SpriteAssetName;
			FadeInTime = jsonEvent.FadeInTime;
			FadeOutTime = jsonEvent.FadeOutTime;
		}
		#endregion
	}
}
