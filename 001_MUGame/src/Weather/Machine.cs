/*
 * Runs a time-of-day weather state machine stored as an asset. curTime holds the hour (0 to 24);
 * each Execute advances it and feeds it to SkyBoxSetting for sun, sky and day/night updates.
 * Initialize or StaitcInit must run first to choose the current state and bind the skybox; Execute
 * is then called on each update. ChangeState or the play list requests a transition by setting
 * nextState and onExit. Execute then exits the old state, enters the new one and runs it, in that
 * order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Weather{
	[CreateAssetMenu(menuName = "天气系统/添加状态机")]
	public class Machine : ScriptableObject {
		/// <summary>
		/// Fetched from the main camera in Initialize and switched off by every Execute.
		/// </summary>
		private GRLightCamera godray;

		/// <summary>
		/// The time.
		/// </summary>
		public float curTime = 0;
		private float passTime = 0;


		public SkyBoxSetting skyboxSetting;

		public string InitialName;

		public bool autoPlay = false;

		public float day_cycle = 3f;

		public State currentState;
		[HideInInspector]
		public State nextState;

		public List<State> states = new List<State> ();
		public List<float> playList = new List<float>();

		[HideInInspector]
		public bool onEnter;
		[HideInInspector]
		public bool onForceEnter;
		[HideInInspector]
		public bool onExit;
		[HideInInspector]
		public bool onForceExit;
		[HideInInspector]
		public State InitialState {
			get {
				return GetStateByName (InitialName);
			}
		}

		public int StatesCount{
			get{ return states.Count; }
		}

		/// <summary>
		/// Unlike Initialize, it enters the initial state through the normal Enter path and runs
		/// one Execute immediately; the hour defaults to noon.
		/// </summary>
		public void StaitcInit(float timeOfDay = 12f){
			GameObject effect = GameObject.Find ("o_tiankongliuxing");
			if (effect != null) {
				ParticleSystem ps = effect.GetComponent<ParticleSystem> ();
				if (ps!=null) {
					ps.Stop ();
				}
			}
			curTime = timeOfDay;
			currentState = GetStateByName (InitialName);
			if (currentState == null) {
				Debug.LogWarning ("init state is null, init fail");
				return;
			}
			onExit = false;
			onEnter = true;
			onForceEnter = false;
			nextState = null;

			skyboxSetting.RunTimeOpenEclispe = 0f;

			SetTime ();

			skyboxSetting.SetupSkyBox (curTime);
			Execute ();
		}

		public void Initialize(float timeOfDay = 0f,string enterState = null,float enterTime = 0f){

				if (Camera.main != null) {
					godray = Camera.main.GetComponent<GRLightCamera> ();
				}
			GameObject effect = GameObject.Find ("o_tiankongliuxing");
			if (effect != null) {
				ParticleSystem ps = effect.GetComponent<ParticleSystem> ();
				if (ps!=null) {
					ps.Stop ();
				}
			}
			curTime = timeOfDay;
			// A named entry state that exists is entered through ForceEnter at enterTime; an
			// unknown name falls back to the initial state with a normal Enter.
			if (enterState != null) {

				currentState = GetStateByName (enterState);
				if (currentState != null) {
					currentState.forceEnter = false;
				}
				if (currentState == null) {
					currentState = GetStateByName (InitialName);
					onEnter = true;
					onExit = false;
					nextState = null;
					onForceEnter = false;
				} else {
					currentState.enterTime = enterTime;
					onExit = false;
					onForceEnter = true;
					onEnter = false;
				}
			} else {
				currentState = GetStateByName (InitialName);
				currentState.forceEnter = false;
				onForceEnter = false;

				onEnter = true;
				onExit = false;
				nextState = null;
			}

			if (currentState == null) {
				Debug.LogWarning ("state is null");
			}
				
			if (skyboxSetting == null) {
				Debug.LogWarning ("skyboxsetting is null");
			}
			skyboxSetting.RunTimeOpenEclispe = 0f;

			SetTime ();

			skyboxSetting.SetupSkyBox (curTime);
		}

		public void Execute(){
			
			if (godray != null) {
				godray.enabled = false;
			}
			if (currentState == null) {
				Debug.LogWarning ("current state is null");
			}

			if (skyboxSetting == null) {
				Debug.LogWarning ("skyboxsetting is null");
			}

			// In the editor with autoPlay off, time stands still and the whole skybox is re-sent
			// on each call; otherwise time advances and clouds scroll.
			if (!Application.isPlaying && !autoPlay) {
				skyboxSetting.SetupSkyBox (curTime);
			} else {
				TimePassBy ();
				skyboxSetting.CloudUpdate ();
			}
			skyboxSetting.SetWaveLength ();
			skyboxSetting.SetSunPosition (curTime);
			skyboxSetting.DayNightCheck (curTime);

			if (currentState != null) {
				// Exit swaps in nextState and queues a normal enter in the same call, so the new
				// state is entered and executed without waiting an update; any pending force enter
				// is cancelled.
				if (onExit) {
					
					currentState.Exit ();
					currentState = nextState;
					nextState = null;
					onForceEnter = false;
					onEnter = true;
					onExit = false;

				}

				if (onEnter) {

					currentState.machine = this;
					currentState.Enter ();
					onEnter = false;
				}

				if (onForceEnter) {
					currentState.machine = this;
					currentState.ForceEnter ();
					onForceEnter = false;
				}
				currentState.Execute ();
			}
		}

		public void Exit(){
			if (currentState != InitialState) {
				currentState.Exit ();
			}
		}

		public bool ContainsKey(string stateID){
			foreach (State s in states) {
				if (s == null) {
					continue;
				}
				if (s.stateID == stateID) {
					return true;
				}
			}
			return false;
		}
		public State GetStateByName(string stateID){
			foreach (State s in states) {
				if(s.stateID == stateID){
					return s;
				}
			}
			return null;
		}

		/// <summary>
		/// The first state added becomes the initial state, and a duplicate stateID is rejected
		/// with false.
		/// </summary>
		public bool AddState(State state,Rect rect = default(Rect)){
			if (state == null) {
				Debug.LogWarning ("state is null");
			}
			if (!ContainsKey (state.stateID)) {
				if (states.Count == 0) {
					InitialName = state.stateID;
				}
				states.Add (state);

				return true;
			}
			return false;
		}
		/// <summary>
		/// 判断适合当前状态
		/// </summary>
		/// <returns><c>true</c>, if current state was ised, <c>false</c> otherwise.</returns>
		/// <param name="stateID">State I.</param>
		public bool IsCurrentState(string stateID){
			if (currentState.stateID == stateID) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Removing the initial state clears InitialName, so InitialState returns null until a new
		/// initial name is set.
		/// </summary>
		public void RemoveState(string stateID){
			State state = GetStateByName (stateID);
			if (InitialName == state.stateID) {
				InitialName = null;
			}
			states.Remove (state);
		}

		/// <summary>
		/// Refused during autoPlay, or while a transition is pending in play mode. An unknown id
		/// redirects to the initial state unless that state is already current.
		/// </summary>
		public void ChangeState(string stateID){
			if (autoPlay) {
				Debug.LogWarning ("auto play is on, cannot change state");
				return;
			}
			if (Application.isPlaying && null != nextState) {
				Debug.LogWarning ("state is changing");
				return;
			}
			if (currentState.stateID == stateID) {
				Debug.LogWarning ("state is same as current state");
				return;
			}
			nextState = GetStateByName (stateID);
			if (nextState != null) {
				onExit = true;
			} else if (currentState.stateID != InitialState.stateID) {
				nextState = InitialState;
				onExit = true;
			}
		}

		/// <summary>
		/// passTime is the hours advanced per second, and 0.4 is 24 hours over 60, so day_cycle is
		/// minutes per full day. For example, 3 gives about 0.133 h/s and a 180-second day; zero or
		/// a negative value freezes time.
		/// </summary>
		private void SetTime(){
			if (day_cycle > 0f) {
				passTime = 0.4f / day_cycle;
			} else {
				passTime = 0f;
			}
		}


		private void StateAutoChange(){
			// Auto changes happen only when playList has one entry per state. For example, a step
			// of 0.002 h reaching 6.001 matches an entry of 6 exactly once, because the window is
			// (5.999, 6.001].
			if (playList != null  && states != null && playList.Count == states.Count) {
				for (int i = 0; i < states.Count; ++i) {
					// Entry i is the hour at which state i starts, matched when this frame's step
					// crosses it; index 0 is skipped because it is the initial state.
					if (i > 0 && playList [i] > curTime - passTime * Time.deltaTime && playList [i] <= curTime) {
						if (null == nextState || states[i].stateID != nextState.stateID) {
							nextState = states [i];
							onExit = true;
							break;
						}

					}
				}
			}
		}

		private void TimePassBy(){
			// Outside play mode without autoPlay, time does not advance, but the wrap below still
			// applies.
			if (Application.isPlaying || autoPlay) {
				curTime += passTime * Time.deltaTime;
				if (autoPlay) {
					StateAutoChange ();
				}
			}
			// Wraps 24 or later to 0, and a negative hour to 24.
			if (curTime >= 24f) {
				curTime = 0f;
			}
			if (curTime < 0f) {
				curTime = 24f;
			}
		}
	}
}
