/*
 * Drives the story dialog panel. Initialize loads the prefab asynchronously and wires up its
 * parts, and SetDialog takes a sequence of DialogInfo lines. Each click while IsClickable is set
 * advances to the next line, showing its portrait, name, text and voice; moving past the last line
 * raises DialogFinished. Calls made before the prefab arrives are remembered in _enable,
 * needPlayMoveInAnimation and needClearCache, and applied in the load callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GOGUI;
using MUEngine;

namespace MUModule.Story
{
	public class StoryDialogUI : IStoryUIWidget
	{
		public const string ASSET_NAME = "UI-MainDuihua.prefab";
		/// <summary>
		/// Read by JsonAdvancedDialogEvent.PreloadResource together with ASSET_NAME.
		/// </summary>
		public static string[] IMAGE_ASSET_LIST = new string[]
		{
			"JQ-DD.png",
			"JQ-MZD.png",
			"JQ-YX.png",
			"JQ-YXJT.png"
		};

		private const string MOVE_IN_STATE = "MainDuihuaRu";

		private bool _enable = false;
		/// <summary>
		/// The getter reports the real object's state, so it reads false until the prefab loads,
		/// even after Enable = true. The setter stores the value in _enable so Initialize can apply
		/// it later.
		/// </summary>
		public bool Enable 
		{
			get
			{
				if(null == uiGameObj)
					return false;

				return uiGameObj.activeSelf;
			}
			set
			{
				_enable = value;
				if (null != uiGameObj) 
				{
					uiGameObj.SetActive (value);
				}
			}
		}

		public bool IsValid
		{
			get
			{
				return null != uiGameObj;
			}
		}


		private bool _isClickable = true;
		/// <summary>
		/// The value is kept even before the prefab loads; Initialize then shows or hides the
		/// next-line icon from it.
		/// </summary>
		public bool IsClickable
		{
			get
			{
				return _isClickable;
			}
			set
			{
				_isClickable = value;

				if (null != nextIconObj) 
				{
					nextIconObj.SetActive (value);
				}
			}
		}

		public event System.EventHandler DialogFinished;
		public bool HasFinished
		{
			get;
			private set;
		}

		private List<DialogInfo>	allDialogInfo = new List<DialogInfo>();
		/// <summary>
		/// Index of the line being shown; GoToNext sets it to -1 after the last line.
		/// </summary>
		private int 				dialogIndex = 0;

		private bool isLoadingAsset = false;
		private bool needClearCache = false;
		private AudioSource voiceAudioSource;

		private GameObject uiGameObj;
		private GameObject clickableGameObj;
		private Text nameUIText;
		private Text dialogUIText;
		private RawImage portraitUIImage;
		private GameObject nextIconObj;
		private RectTransform backRectTransform;
		private Animator theAnimator;

		private bool needPlayMoveInAnimation = false;
		private PortraitViewer portraitViewer;

		public void Initialize()
		{
			// Guards against a second request while one is still pending.
			if (isLoadingAsset)
				return;

			isLoadingAsset = true;
			MURoot.ResMgr.GetAsset (ASSET_NAME, (string name, Object obj) => {
				
				isLoadingAsset = false;
				uiGameObj = obj as GameObject;
				// Applies any Enable value set before the asset arrived.
				uiGameObj.SetActive(_enable);
				uiGameObj.transform.SetParent (StoryUIManager.UIRoot.transform);
				uiGameObj.GetComponent<Canvas>().worldCamera = StoryModule.ClientProxy.GetUICamera();
				StoryUIWidget.SetLayerToUI(uiGameObj);


				// 跳过按钮disabled
				Transform skipButtonTransform = uiGameObj.transform.Find ("Button-TiaoGuo-Parent");
				skipButtonTransform.gameObject.SetActive (false);


				clickableGameObj = uiGameObj.transform.Find ("Image-Dianji").gameObject;
				EventTriggerListener listener = EventTriggerListener.Get (clickableGameObj);
				// Removing before adding keeps the handler attached only once if this runs again.
				listener.onClick -= ClickedHandler;
				listener.onClick += ClickedHandler;

				Transform backGroundTransform = uiGameObj.transform.Find ("Image-DuihuaBack");
				backRectTransform = backGroundTransform.GetComponent<RectTransform> ();

				nameUIText = backGroundTransform.Find ("Image-NameBack").Find ("Text").GetComponent<Text> ();
				dialogUIText = backGroundTransform.Find ("Text-Duihua").GetComponent<Text> ();
				portraitUIImage = backGroundTransform.Find ("Image-Banshen").GetComponent<RawImage> ();
				nextIconObj = backGroundTransform.Find ("Text-tishi").gameObject;
				nextIconObj.SetActive (IsClickable);

				portraitViewer = new PortraitViewer (portraitUIImage);

				theAnimator = uiGameObj.GetComponent<Animator> ();
				if(needPlayMoveInAnimation)
				{
					// Places the panel at y = -1000 before the move-in animation starts, as
					// PlayMoveInAnimation does.
					var anchorPos = backRectTransform.anchoredPosition;
					anchorPos.y = -1000;
					backRectTransform.anchoredPosition = anchorPos;

					theAnimator.Play (MOVE_IN_STATE, 0);
					needPlayMoveInAnimation = false;
				}

				// A pending ClearCache takes priority over showing the current line: the panel is
				// hidden and UpdateDialogUI is skipped.
				if(needClearCache)
				{
					// 在界面还未创建完成前就请求Clear的话，先记录下来，界面加载完成时再Clear
					portraitViewer.ClearCachedActor ();
					Enable = false;
					needClearCache = false;
				}
				else
				{
					UpdateDialogUI ();
				}
			});
		}

		/// <summary>
		/// If the animator isn't there yet, the request is stored and Initialize plays it once the
		/// prefab loads.
		/// </summary>
		public void PlayMoveInAnimation()
		{
			if(null != backRectTransform)
			{
				var anchorPos = backRectTransform.anchoredPosition;
				anchorPos.y = -1000;
				backRectTransform.anchoredPosition = anchorPos;
			}

			if (null == theAnimator) 
			{
				needPlayMoveInAnimation = true;
				return;
			}

			theAnimator.Play (MOVE_IN_STATE, 0);
			needPlayMoveInAnimation = false;
		}

		public void SetDialog(List<DialogInfo> dialogSequence)
		{
			// The sequence is copied, so later additions or removals in the caller's list don't
			// change the lines shown.
			allDialogInfo.Clear ();
			dialogIndex = 0;
			HasFinished = false;

			for(int i=0; i<dialogSequence.Count; i++)
			{
				allDialogInfo.Add (dialogSequence [i]);
			}

			// Before the prefab loads this returns early; Initialize's callback shows the first
			// line instead.
			UpdateDialogUI ();
		}

		public void ClearCache()
		{
			if (null == portraitViewer) 
			{
				needClearCache = true;
				return;
			}

			portraitViewer.ClearCachedActor ();
		}

		private void UpdateDialogUI()
		{
			if (!IsValid)
				return;
			// Out of range covers an empty sequence and the -1 set after the last line.
			if (dialogIndex < 0 || dialogIndex >= allDialogInfo.Count)
				return;

			// Each '|' in the line's text becomes a line break. With no OverrideName, the
			// portrait's CharacterName is shown.
			var theDialogInfo = allDialogInfo [dialogIndex];
			var thePrtInfo = allDialogInfo [dialogIndex].Portrait;

			// 显示Actor人像
			portraitViewer.UpdatePreview (theDialogInfo.CharacterSN, thePrtInfo);

			// 更新名字
			if (string.IsNullOrEmpty (theDialogInfo.OverrideName))
				nameUIText.text = thePrtInfo.CharacterName;
			else
				nameUIText.text = theDialogInfo.OverrideName;

			// 更新对白内容
			dialogUIText.text = theDialogInfo.DialogText.Replace ("|", "\n");

			// 播放语音
			PlayVoice (theDialogInfo.Voice);
		}

		private void PlayVoice(string voiceAssetName)
		{
			// An empty name returns here, so any previous voice keeps playing.
			if (string.IsNullOrEmpty (voiceAssetName))
				return;

			// Only one voice plays at a time: the previous source is removed before the new one is
			// added.
			if (null != voiceAudioSource) 
			{
				MURoot.MUAudioMgr.RemoveSound (voiceAudioSource, true);
				voiceAudioSource = null;
			}

			// 播放人声
			voiceAudioSource = MURoot.MUAudioMgr.AddMainSound(voiceAssetName, false, true, MUEngine.AudioType.Ten, false, false);
		}

		private void GoToNext()
		{			
			// For example, with 3 lines, a click on index 2 makes the index 3, sets HasFinished,
			// resets the index to -1 and raises DialogFinished.
			dialogIndex++;
			if (dialogIndex >= allDialogInfo.Count) 
			{
				HasFinished = true;
				dialogIndex = -1;

				if (null != DialogFinished) 
				{
					DialogFinished (this, new System.EventArgs ());
				}
			}
			else
				UpdateDialogUI ();
		}

		private void ClickedHandler ( GameObject gameObj )
		{
			// Clicks do nothing while IsClickable is false, and the current line stays.
			if(IsClickable)
				GoToNext ();
		}
	}
}
