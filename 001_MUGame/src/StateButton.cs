/*
 * Models one node of an IMGUI state graph. It pairs a State with a 200×50 rectangle whose drawn
 * position is recomputed from its base position plus scroll and drag offsets. It also holds links
 * to following nodes and can list the icons of the state's components.
 */
using UnityEngine;
using System.Collections.Generic;
using Weather;

	[System.Serializable]
	public class StateButton {

		[HideInInspector]
		public Vector2 scroll = new Vector2 (0,0);

		[SerializeField]
		private int _id;
		[SerializeField]
		private GUIContent _buttonName;
		[SerializeField]
		private Rect _buttonRect = Rect.zero;

		private Vector2 intputVector2;
		private Vector2 outputVector2;

		public State	mstate;

		[HideInInspector]
		public GUIStyle style = "flow node 0";
		[HideInInspector]
		public Vector2 delta = new Vector2 (0, 0);
		public Vector2 Vector = new Vector2 (0, 0);

		[HideInInspector]
		public List<StateButton>	NextBotton= new List<StateButton>();

		/// <summary>
		/// The connection points are fixed at the rectangle centre when the node is built; for
		/// example, position (100, 40) gives (200, 65). They later move with delta but not with
		/// scroll.
		/// </summary>
		public StateButton(State state,Vector2 vector, int id){
			_id = id;
			_buttonName = new GUIContent (state.name);
			_buttonRect = new Rect (vector, new Vector2 (200, 50));
			Vector = vector;
			intputVector2 = new Vector2 (_buttonRect.center.x, _buttonRect.center.y);
			outputVector2 = new Vector2 (_buttonRect.center.x, _buttonRect.center.y);

			mstate = state;
		}

		public int id{
			get{ return _id; }
		}

		public GUIContent buttonName{
			get{ return _buttonName; }
		}
		public Rect buttonRect{
			get{ 
				// Every read overwrites the stored position, so a position set through the setter
				// is replaced by Vector + scroll + delta; for example, (100, 40) + (−20, 0) + (5,
				// 5) gives (85, 45).
				_buttonRect.position = Vector + scroll + delta;
				return _buttonRect;
			}
			set {
				_buttonRect = value;
			}
		}

		public Vector2 OutputVector2{
			get{
				return outputVector2 + delta;
			}
		}

		public Vector2 IntputVector2{
			get{
				return intputVector2 + delta;
			}
		}

		public List<Texture2D> GetCompoentIcon(){
			List<Texture2D> icons = new List<Texture2D> ();
			if (mstate != null) {
				// Null components and components without an icon are skipped, and a null state
				// yields an empty list.
				if (mstate.ComponentArray.Count > 0) {
					foreach (WeatherComp comp in mstate.ComponentArray) {
						if (comp != null) {
							Texture2D icon = comp.GetIcon;
							if (icon != null) {
								icons.Add (icon);
							}
						}
					}
				}
			}
			return icons;
		}
	}
