/*
 * Carries voice events into Lua handlers. OnEvent splits each comma-separated message into event
 * code, error code, channel id and parameter. For a handful of events it queues a handler with one
 * string argument; Update then runs the oldest queued handler, one per frame. Each handler looks
 * up a named function on the Lua table set by AddLuaTable and calls it with that table first. Join
 * success is the one event handled at once instead of queued. AddLuaTable has to run before any
 * handler fires, because every handler reads luaYMVoice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
namespace MUGame {
	/// <summary>
	/// One deferred call: the handler and the string passed to it, which may be empty or null when
	/// the handler ignores it.
	/// </summary>
	public class YMVoiceCallBackData {
		public Action<string> CallBack;
		public string Params;
	}
	public class YMVoiceCallBack : MonoBehaviour {
		private LuaTable luaYMVoice = null;
		/// <summary>
		/// First-in, first-out queue filled by OnEvent and OnRequestRestApi and drained by Update.
		/// </summary>
		private List<YMVoiceCallBackData> CallBackList;
		public YMVoiceCallBack() {
			CallBackList = new List<YMVoiceCallBackData>();
		}
		public void AddLuaTable(LuaTable luatable) {
			luaYMVoice = luatable;
		}
		
		void OnEvent(string strParam) {	
			// A count of 4 keeps later commas inside the last field, so "1,0,room,a,b" gives
			// strParams[3] = "a,b".
			string[] strParams = strParam.Split(new char[] { ',' }, 4);
			if (strParams == null) {
				return;
			}
			YouMe.YouMeEvent eventtype = (YouMe.YouMeEvent)int.Parse(strParams[0]);//0
			YouMe.YouMeErrorCode iErrorCode = (YouMe.YouMeErrorCode)int.Parse(strParams[1]);//1
			string strChannelID = strParams[2];//2
			string strParam_ = strParams[3];//3
			switch (eventtype) {
			case YouMe.YouMeEvent.YOUME_EVENT_INIT_OK:  //初始化成功
				AddCallBackList(InitSuccess, string.Empty);
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_INIT_FAILED://初始化失败
				// The error code travels as its integer text, and InitFail turns it back into a
				// number with int.Parse.
				AddCallBackList(InitFail, ((int)iErrorCode).ToString());
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_JOIN_OK://进入频道成功
				// Called at once instead of queued, so it can reach Lua ahead of handlers still
				// waiting in the queue.
				JoinSuccess(strChannelID);
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_LEAVED_ALL://离开房间成功
				AddCallBackList(LeavedChannelSuccess, string.Empty);
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_JOIN_FAILED://进入频道失败
				AddCallBackList(JoinFail, ((int)iErrorCode).ToString());
				break;
			// The cases from here down to the background-music ones take no action; for several of
			// them strChannelID holds a user id, as their comments note.
			case YouMe.YouMeEvent.YOUME_EVENT_REC_PERMISSION_STATUS:  // 麦克风权限状态
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_RECONNECTING:   // 掉线了，sdk正在重连中..
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_RECONNECTED:   // 重新连接成功
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_OTHERS_MIC_OFF:   // 对方闭麦 strChannelID: 闭麦的userid
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_OTHERS_MIC_ON:    // 对方开麦 strChannelID: 开麦的userid
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_OTHERS_SPEAKER_ON:  //对方扬声器打开 strChannelID: 扬声器userid
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_OTHERS_SPEAKER_OFF:  //对方扬声器关闭 strChannelID: 扬声器userid
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_OTHERS_VOICE_ON:   // 对方开始说话 strChannelID: 说话人userid
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_OTHERS_VOICE_OFF:  // 对方结束说话 strChannelID: 结束说话人userid
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_MY_MIC_LEVEL:  // 当前话筒音量回调
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_MIC_CTR_ON:  // 当前用户被管理员打开麦克风
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_MIC_CTR_OFF: // 当前用户被管理员关闭麦克风
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_SPEAKER_CTR_ON: // 当前用户被管理员打开扬声器
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_SPEAKER_CTR_OFF:	// 当前用户被管理员关闭扬声器
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_LISTEN_OTHER_ON:    // 取消禁听某人，strChannelID: 被取消禁听的人userid
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_LISTEN_OTHER_OFF:   // 禁听某人，strChannelID: 被禁止听的人userid
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_BGM_STOPPED: // 背景音乐停止
				// A null parameter is harmless because PlayBGMOver never reads its argument.
				AddCallBackList(PlayBGMOver, null);
				break;
			case YouMe.YouMeEvent.YOUME_EVENT_BGM_FAILED: // 播放背景音乐失败
				AddCallBackList(PlayBGMFail, ((int)iErrorCode).ToString());
				break;
			default:
				break;
			}
		}
		private void AddCallBackList(Action<string> action, string sparams = null) {
			YMVoiceCallBackData callbackdata = new YMVoiceCallBackData();
			callbackdata.CallBack = action;
			callbackdata.Params = sparams;
			CallBackList.Add(callbackdata);
		}
		private void InitSuccess(string sparams) {
			// Looks up the function by name on each call and skips it if the table has none; the
			// table goes in as the first argument, so the Lua function receives it as self.
			LuaFunction luaLuaInitSuccess = luaYMVoice.GetLuaFunction("InitSuccess");
			if (luaLuaInitSuccess != null) {				
				LuaClient.Instance.CallLuaFunction(luaLuaInitSuccess, luaYMVoice);
			}
		}
		private void InitFail(string error) {
			LuaFunction luaInitFail = luaYMVoice.GetLuaFunction("InitFail");
			if (luaInitFail != null) {
				LuaClient.Instance.CallLuaFunction(luaInitFail, luaYMVoice, int.Parse(error));
			}
		}
		private void JoinSuccess(string channelId) {
			LuaFunction luaLuaJoinSuccess = luaYMVoice.GetLuaFunction("JoinSuccess");
			if (luaLuaJoinSuccess != null) {
				LuaClient.Instance.CallLuaFunction(luaLuaJoinSuccess, luaYMVoice, channelId);
			}
		}
		private void JoinFail(string error) {
			LuaFunction luaLuaJoinFail = luaYMVoice.GetLuaFunction("JoinFail");
			if (luaLuaJoinFail != null) {
				LuaClient.Instance.CallLuaFunction(luaLuaJoinFail, luaYMVoice, int.Parse(error));
			}
		}
		private void LeavedChannelSuccess(string sparams) {
			LuaFunction luaLuaLeavedAllChannelSuccess = luaYMVoice.GetLuaFunction("LeavedChannelSuccess");
			if (luaLuaLeavedAllChannelSuccess != null) {
				LuaClient.Instance.CallLuaFunction(luaLuaLeavedAllChannelSuccess, luaYMVoice);
			}
		}
		private void PlayBGMOver(string sparams) {
			LuaFunction luaPlayBGMOver = luaYMVoice.GetLuaFunction("PlayBGMOver");
			if (luaPlayBGMOver != null) {
				LuaClient.Instance.CallLuaFunction(luaPlayBGMOver, luaYMVoice);
			}
		}
		private void PlayBGMFail(string errorcode) {
			LuaFunction luaPlayBGMFail = luaYMVoice.GetLuaFunction("PlayBGMFail");
			if (luaPlayBGMFail != null) {
				LuaClient.Instance.CallLuaFunction(luaPlayBGMFail, luaYMVoice, int.Parse(errorcode));
			}
		}
		//每帧调用回调操作
		void Update() {
            // Only the head entry runs each frame, so three queued events take three frames, and
            // removing it after the call keeps them in arrival order.
            if (CallBackList.Count > 0) {
                YMVoiceCallBackData CallData = CallBackList[0];
		        if (CallData != null) {
		            CallData.CallBack(CallData.Params);
                }
                CallBackList.RemoveAt(0);
            }
		}
		/// <summary>
		/// Queues the raw result string unchanged for the Lua RequestRestApiResult function.
		/// </summary>
		void OnRequestRestApi(string strParam) {
			YMVoiceCallBackData callbackdata = new YMVoiceCallBackData();
			callbackdata.CallBack = OnLuaRequestRestApi;
			callbackdata.Params = strParam;
			CallBackList.Add(callbackdata);
		}
		void OnLuaRequestRestApi(string strParam) {
			LuaFunction luaOnRequestRestApi = luaYMVoice.GetLuaFunction("RequestRestApiResult");
			if (luaOnRequestRestApi != null) {
				LuaClient.Instance.CallLuaFunction(luaOnRequestRestApi, luaYMVoice, strParam);
			}
		}
		/// <summary>
		/// Member-change messages are accepted but nothing is done with them.
		/// </summary>
		void OnMemberChange(string strParam) {
		}
	}
}
