/*
 * Wraps a Unity Slider as a game progress bar, with optional tweening through a UISliderController
 * that is either already on the object or added later. OnInit must run first: it caches the
 * slider, sets it to 0, hooks the controller's tween-done callback and forwards slider changes to
 * OnValueChanged. When a controller is present, Value reads and writes go through it instead of
 * the slider, and the tween setters do nothing without one. Lua-facing property keys are handled
 * only after the base class declines them.
 */
using System;

using GOGUI;
using UnityEngine;
using UnityEngine.UI;
using xc;

namespace MUGame
{


	public class GameProgressBar : GameUIComponent
	{

		protected Slider pb;
		/// <summary>
		/// Null unless the object already carries the controller or AddTweenController has run, so
		/// every tween member checks it first.
		/// </summary>
		protected UISliderController mController;
		protected GameImage _frontBar;
		/// <summary>
		/// Set on the first lookup, so a missing "Foreground" child is searched for only once
		/// rather than on every access.
		/// </summary>
		private bool _fontBarInit;

		protected GameLabel _lbNum;
		/// <summary>
		/// Same once-only lookup guard as the foreground flag, for the "num" label.
		/// </summary>
		private bool _lbNumInit;

		public event Action<float> OnValueChanged;

		public Action onTweenDone;

		protected override void OnInit()
		{
			base.OnInit();
			pb = GetComponent<Slider>();
			pb.value = 0;

			mController = GetComponent<UISliderController>();
			if (mController != null)
			{
				mController.onTweenDone = OnTweenDone;
			}
			pb.onValueChanged.AddListener(ValueChangeHandler);
		}


		private GameImage frontBar
		{
			get
			{
				if (_frontBar == null && !_fontBarInit)
				{
					_fontBarInit = true;
					_frontBar = Make<GameImage>("Foreground");
				}
				return _frontBar;
			}
		}

		private GameLabel lbNum
		{
			get
			{
				if (_lbNum == null&&!_lbNumInit)
				{
					_lbNumInit = true;
					_lbNum = Make<GameLabel>("num");

				}
				return _lbNum;
			}
		}

		public bool Enable
		{
			get
			{
				return pb.interactable;
			}
			set
			{
				pb.interactable = value;
			}
		}

		public virtual float MinValue
		{
			get
			{
				return pb.minValue;
			}
			set
			{
				// NaN becomes 0 here, in MaxValue and in Value, so a NaN never reaches the slider.
				if (float.IsNaN(value))
				{
					value=0;
				}
				pb.minValue=value;

			}
		}

		public virtual float MaxValue
		{
			get
			{
				return pb.maxValue;
			}
			set
			{
				if (float.IsNaN(value))
				{
					value=0;
				}
				pb.maxValue=value;

			}
		}

		public bool WholeNumber
		{
			get
			{
				return pb.wholeNumbers;
			}
			set
			{
				pb.wholeNumbers = value;
			}
		}

		public bool DoIncrease
		{
			set
			{
				if (mController != null)
				{
					mController.ControlIncrease = value;
				}
			}
		}

		public bool DoDecrease
		{
			set
			{
				if (mController != null)
				{
					mController.ControlDecrease = value;
				}
			}
		}

		public float SliderSpeedPerSecond
		{
			set
			{
				if (mController != null)
				{
					mController.SliderSpeedPerSecond = value;
				}
			}
		}

		public void SetValueTween(float val)
		{
			// Without a controller the target is dropped and the bar does not move, so
			// AddTweenController must run first.
			if (mController != null)
			{
				mController.TargetValue = val;
			}
		}

		public void AddTweenController()
		{
			// Adds a controller only when none exists, so repeated calls keep the first one and
			// its callback hookup.
			if (mController == null)
			{
				mController = gameObject.AddComponent<UISliderController>();
				if (mController != null)
				{
					mController.onTweenDone = OnTweenDone;
				}
			}
		}

		public void ClearTweenCurrValue()
		{
			if (mController != null)
			{
				mController.ClearCurrValue();
			}
		}

		public virtual float Value
		{
			get
			{
				// With a controller, reads report the controller's current value rather than the
				// slider's own value.
				if (mController != null)
				{
					return mController.CurrValue;
				}
				else
				{
					return pb.value;
				}
			}
			set
			{
				if (float.IsNaN(value))
				{
					value=0;
				}
				if (mController != null)
				{
					mController.SetValueDirectly(value);
				}
				else
				{
					pb.value = value;
				}
			}
		}

		public string ValueStr
		{
			get
			{
				// Returns an empty string when no "num" child label exists, and the setter then
				// ignores the text.
				return (lbNum == null) ? string.Empty : lbNum.Text;
			}
			set
			{
				if (lbNum != null)
				{
					lbNum.Text = value;
				}
			}
		}

		public string StyleName
		{
			get
			{
				return frontBar.Sprite;
			}
			set
			{
				frontBar.Sprite = value;
			}
		}

		private void ValueChangeHandler(float val)
		{
			if (OnValueChanged != null)
			{
				OnValueChanged(val);

			}
		}


		protected override bool SetPropertyImpl(UIProperty key, object val)
		{
			bool a;
			// Base properties take priority, and only keys the base rejects reach
			// MySetPropertyImpl.
			a = base.SetPropertyImpl(key, val);
			if (a)
				return true;
			a=MySetPropertyImpl(key, val);
			return a;
		}
		public void AddValueChangeHandler(Action<float> handler)
		{
			// Removing before adding means registering the same delegate twice still calls it once
			// per change.
			OnValueChanged -= handler;
			OnValueChanged += handler;
		}

		private bool MySetPropertyImpl(UIProperty key, object val)
		{
			bool flag=true;
			if (key == UIProperty.ValueHandler)
			{
				var func = DelegateFactory.CreateDelegate(typeof(Action<float>), (LuaInterface.LuaFunction)val) as Action<float>;
				// Assignment replaces every handler added earlier through AddValueChangeHandler.
				OnValueChanged = (fval) =>
				{
					func(fval);
				};
			}
			else
			{
				if (key == UIProperty.ProgVal)
				{
					// Converts through the value's text, so a string or any number is accepted,
					// and text that is not a float throws FormatException.
					this.Value = float.Parse(val.ToString());
				}
				else
				{
					flag=false;
				}
			}
			return flag;
		}

		protected override bool GetPropertyImpl(UIProperty key, ref object ret)
		{
			var a = base.GetPropertyImpl(key, ref ret);
			if (a)
			{
				return a;
			}
			a = true;
			if (key == UIProperty.ProgVal)
			{
				ret = Value;
			}
			else
			{
				a = false;
			}
			return a;
		}

		void OnTweenDone()
		{
			if (onTweenDone != null)
			{
				onTweenDone();
			}
		}


		public override void Dispose()
		{
			base.Dispose();
			// Releases the references to outside handlers so they are not called after disposal.
			OnValueChanged = null;
			onTweenDone = null;
		}
	}

}
