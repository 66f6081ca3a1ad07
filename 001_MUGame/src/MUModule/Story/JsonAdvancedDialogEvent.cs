/*
 * Saved form of FAdvancedDialogEvent. It holds the dialog lines and flags, preloads the dialog
 * prefab and its images, and exposes each line's text and override name for localisation lookup
 * and replacement.
 */
using System;
using System.Collections.Generic;
using MUEngine;

namespace MUModule.Story
{
	internal class JsonAdvancedDialogEvent : JsonEvent
	{
		public JsonAdvancedDialogEvent()
		{
			DialogSequence = new List<DialogInfo> ();
		}

		public List<DialogInfo> DialogSequence
		{
			get;
			set;
		}

		public bool IsClickable 
		{
			get;
			set; 
		}

		public bool EnableMoveIn
		{
			get;
			set;
		}

		public bool GoToEndWhenFinished
		{
			get;
			set;
		}

		public bool WaitForDialogFinish
		{
			get;
			set;
		}

		public override System.Type GetFEventType ()
		{
			return typeof(FAdvancedDialogEvent);
		}

		public override void PreloadResource ()
		{
			// A capacity of 10 is only the starting size; the list grows if IMAGE_ASSET_LIST is
			// longer.
			List<string> uiPath = new List<string>(10);
			uiPath.Add ((StoryDialogUI.ASSET_NAME));
			uiPath.AddRange (StoryDialogUI.IMAGE_ASSET_LIST);	

			for(int i=0; i<uiPath.Count; i++)
			{
				StoryUtility.PreloadResource ((uiPath[i]));
			}
		}

		/// <summary>
		/// Empty strings are skipped, and a string used on two lines appears twice.
		/// </summary>
		public override List<string> GetI18nText ()
		{
			List<string> returnValue = new List<string> ();
			foreach (var item in DialogSequence) 
			{
				if (!string.IsNullOrEmpty (item.DialogText)) 
				{
					returnValue.Add (item.DialogText);
				}

				if (!string.IsNullOrEmpty (item.OverrideName)) 
				{
					returnValue.Add (item.OverrideName);
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Strings with no match in the dictionary keep their text. The result is true if at least
		/// one string was replaced; for example, two lines with one match give true.
		/// </summary>
		public override bool ReplaceI18nText (Dictionary<string, string> i18nTextDict)
		{
			bool returnValue = false;
			foreach (var item in DialogSequence) 
			{
				if (!string.IsNullOrEmpty (item.DialogText)) 
				{
					string replace = null;
					if (i18nTextDict.TryGetValue (item.DialogText, out replace)) 
					{
						item.DialogText = replace;
						returnValue = true;
					}
				}

				if (!string.IsNullOrEmpty (item.OverrideName)) 
				{
					string replace = null;
					if (i18nTextDict.TryGetValue (item.OverrideName, out replace)) 
					{
						item.OverrideName = replace;
						returnValue = true;
					}
				}
			}
			return returnValue;
		}
	}
}
