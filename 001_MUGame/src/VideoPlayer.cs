/*
 * Plays Open.mp4 full screen over black with hidden controls. After two end-of-frame waits it
 * invokes OnMovieEnd and removes this component, and stopVideo does the same immediately.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 开场视频
/// </summary>
public class VideoPlayer : MonoBehaviour {

    /// <summary>
    /// Static, so the subscription is shared by all instances. It is null-checked before invoking,
    /// so no subscriber is needed.
    /// </summary>
    public static System.Action OnMovieEnd;          // 当电影播放完毕

    // Use this for initialization
    void Start () {
        StartCoroutine(playVideo());
	}

    IEnumerator playVideo()
    {
        string openFlag = "OPEN_VIDEO";
        int flag = 0;                       // 每次启动，都需要播放开场视频
        Handheld.PlayFullScreenMovie("Open.mp4", new Color(0, 0, 0), FullScreenMovieControlMode.Hidden);
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        executeOnEnd();
        Destroy(this);
    }

    /// <summary>
    /// 停止播放视频
    /// </summary>
    public void stopVideo()
    {
        executeOnEnd();
        Destroy(this);
    }

    private void executeOnEnd()
    {
        if (OnMovieEnd != null)
        {
            OnMovieEnd();
        }
    }
}
