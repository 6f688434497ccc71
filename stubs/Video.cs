// Stand-in for Unity's VideoPlayer (UnityEngine.Video): a clip's length, played on unscaled time; nothing is shown.
using System;

namespace UnityEngine.Video;

public class VideoPlayer : Behaviour
{
    public float length;
    public event Action<VideoPlayer> loopPointReached;
    float _time;

    private void OnEnable() => _time = 0;

    private void Update()
    {
        if (_time >= length)
            return;
        _time += Time.unscaledDeltaTime;
        if (_time >= length)
            loopPointReached?.Invoke(this);
    }
}
