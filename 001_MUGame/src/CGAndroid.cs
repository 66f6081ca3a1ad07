/*
 * Plays an intro video at startup and then hands over to the game. Init subscribes to player
 * events and tells OneSDK that Unity is ready; OnSDKInit records whether the code was "success"
 * and, once the SDK reports initialised, starts the video a single time. Finishing the video, or a
 * click or touch after the first two seconds, runs StartGame, which shows StartGameObj, closes the
 * video at end of frame and destroys this object.
 */
using UnityEngine;
using System.Collections;
using System;
using MUGame;
using RenderHeads.Media.AVProVideo;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class CGAndroid : MonoBehaviour
{
    public GameObject StartGameObj;

    public GameObject ShareSDKObj;

    public MediaPlayer VideoPlayer;

    float mTimeCount = 0;

    bool mIsStart = false;

    public void Init()
    {
        VideoPlayer.Events.AddListener(OnMediaEventHandler);

        MUGame.OneSDK.GetInstance().UnityInitFinished();
    }

    void OnMediaEventHandler(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
    {
        switch (et)
        {
            case MediaPlayerEvent.EventType.MetaDataReady:
                break;
            case MediaPlayerEvent.EventType.ReadyToPlay:
                break;
            case MediaPlayerEvent.EventType.Started:
                mIsStart = true;
                break;
            case MediaPlayerEvent.EventType.FirstFrameReady:
                break;
            case MediaPlayerEvent.EventType.FinishedPlaying:
                MUGame.OneSDK.GetInstance().LogEventOnlyName("endCG", 1);
                StartCoroutine(StartGame());
                break;
            case MediaPlayerEvent.EventType.Closing:
                break;
            case MediaPlayerEvent.EventType.Error:
                Debug.Log("MediaPlayer Play ErrorCode:" + errorCode);
                break;

        }
    }


    void Update()
    {
        mTimeCount += Time.deltaTime;

        // Clicks and touches in the first two seconds are not treated as a skip.
        if (mTimeCount <= 2)
        {
            return;
        }

        bool clickDown = (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1));

        if (!clickDown)
        {
            clickDown = (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began);
        }

        if (clickDown)
        {
            MUGame.OneSDK.GetInstance().LogEventOnlyName("skipCG", 1);
            StartCoroutine(StartGame());
        }


    }

    IEnumerator StartGame()
    {
        this.StartGameObj.SetActive(true);

        // Waiting until end of frame lets StartGameObj be shown before the video is closed and
        // this object destroyed.
        yield return new WaitForEndOfFrame();

        VideoPlayer.CloseVideo();

        GameObject.Destroy(gameObject);
    }

    bool isPlayCG = false;

    public void OnSDKInit(string code)
    {
        MUGame.OneSDK.GetInstance().IsSDKLegal = code == "success" ? true : false;

        if (MUGame.OneSDK.GetInstance().IsSDKInit())
        {
            // isPlayCG makes repeated callbacks start the video only once.
            if (isPlayCG)
            {
                return;
            }
            isPlayCG = true;

            MUGame.OneSDK.GetInstance().LogEventOnlyName("beginCG", 1);

            // On device models whose name contains either listed substring, the video is not
            // played and the game starts directly.
            if (SystemInfo.deviceModel.Contains("vivo") || SystemInfo.deviceModel.Contains("OPPO"))
            {
                StartCoroutine(StartGame());
            }
            else
            {
                VideoPlayer.OpenVideoFromFile(RenderHeads.Media.AVProVideo.MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, "REMAIN-Open.mp4", true);
            }
        }
    }

}
