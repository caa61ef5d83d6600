/*
 * On start, plays a full-screen movie that input can cancel, then loads the named main scene.
 */
using UnityEngine;

/// <summary>
/// 加载时候播放动画
/// </summary>
public class SplashVideo : MonoBehaviour
{
    public string videoUrl;

    public string mainScene;

    // Use this for initialization
    void Start()
    {
        Handheld.PlayFullScreenMovie(videoUrl, Color.white,
		FullScreenMovieControlMode.CancelOnInput,
		FullScreenMovieScalingMode.AspectFill);
        // On handheld platforms the movie call pauses Unity until playback ends, so this load
        // follows the movie.
        UnityEngine.SceneManagement.SceneManager.LoadScene(mainScene);
    }
}
