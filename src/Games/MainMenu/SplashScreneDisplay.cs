/*
 * Pauses game time while the splash video plays; when the video reaches its end, it restores time,
 * activates the menu object, and hides and destroys the splash panel.
 */
using UnityEngine;
using UnityEngine.Video;

public class SplashScreneDisplay : MonoBehaviour
{
    [SerializeField]
    private GameObject _splashPanel;
    [SerializeField]
    private VideoPlayer _videoPlayer;
    [SerializeField]
    private GameObject _menuActivator;

    private void Start() {
        Time.timeScale = 0;
        _videoPlayer.loopPointReached += FinishSplash;
    }

    private void FinishSplash(VideoPlayer vp) {
        Time.timeScale = 1;

        _menuActivator.SetActive(true);
        _splashPanel.SetActive(false);

        Destroy(_splashPanel);
    }
}
