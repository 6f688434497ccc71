// Stand-in for DOTween (DG.Tweening): tweens and sequences, run by Engine.Step on scaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Vector4 = System.Numerics.Vector4;

namespace DG.Tweening;

public enum Ease { Linear, InOutQuad, OutBack, InSine, InOutSine }
public enum LoopType { Yoyo }

public class Tween
{
    internal Component target;
    internal Func<Vector4> getter;
    internal Action<Vector4> setter;
    internal Vector4 start, end;
    internal float duration, elapsed, at;
    internal int vibrato;
    int _loops = 1;
    bool _relative, _speedBased, _started, _killed, _complete;
    /// <summary>
    /// Left unset, the ease is Linear here, unlike DOTween, whose default ease is OutQuad.
    /// </summary>
    Ease _ease;
    Action _onComplete;

    public Tween SetEase(Ease ease) { _ease = ease; return this; }
    public Tween SetSpeedBased() { _speedBased = true; return this; }
    public Tween SetRelative() { _relative = true; return this; }
    /// <summary>
    /// Unlike DOTween, -1 is not read as endless looping, and loopType is ignored: every other loop
    /// plays backwards.
    /// </summary>
    public Tween SetLoops(int loops, LoopType loopType) { _loops = loops; return this; }
    public Tween OnComplete(Action action) { _onComplete = action; return this; }
    public virtual void Kill() => _killed = true;
    public bool IsActive() => !_killed && !_complete;
    internal virtual float Length => duration * _loops;

    // The start value is read when it starts; odd loops go back (Yoyo).
    internal virtual void Goto(float time)
    {
        if (!_started && getter != null) {
            start = getter();
            end += _relative ? start : Vector4.Zero;
            duration = _speedBased ? Vector4.Distance(start, end) / duration : duration;
        }
        _started = true;
        float loop = duration > 0 ? Math.Min(time, Length) / duration : _loops;
        int index = Math.Min((int)loop, _loops - 1);
        float progress = Math.Min(loop - index, 1);
        setter?.Invoke(Value(index % 2 == 1 ? 1 - progress : progress));
        Finish(time);
    }

    // A shake or punch (vibrato > 0) swings around the start, with the end as its strength.
    Vector4 Value(float progress) => vibrato > 0
        ? start + end * ((1 - progress) * MathF.Sin(progress * MathF.PI * vibrato))
        : start + (end - start) * _ease switch {
            Ease.InOutQuad => progress < 0.5f ? 2 * progress * progress : 1 - 2 * (1 - progress) * (1 - progress),
            Ease.OutBack => 1 + 2.70158f * MathF.Pow(progress - 1, 3) + 1.70158f * MathF.Pow(progress - 1, 2),
            Ease.InSine => 1 - MathF.Cos(progress * MathF.PI / 2),
            Ease.InOutSine => (1 - MathF.Cos(progress * MathF.PI)) / 2,
            _ => progress,
        };

    protected void Finish(float time)
    {
        if (time < Length || _complete)
            return;
        _complete = true;
        _onComplete?.Invoke();
    }
}

public class Sequence : Tween
{
    readonly List<Tween> _items = new List<Tween>();
    Tween _last;

    internal override float Length => _items.Select(item => item.at + item.Length).DefaultIfEmpty(0).Max();
    public Sequence Append(Tween tween) => Add(tween, Length);
    public Sequence Join(Tween tween) => Add(tween, _last?.at ?? 0);
    public Sequence AppendCallback(Action callback) => Append(new Tween().OnComplete(callback));
    public Sequence AppendInterval(float interval) => Append(new Tween { duration = interval });

    Sequence Add(Tween tween, float at)
    {
        DOTween.tweens.Remove(tween);
        tween.at = at;
        _items.Add(_last = tween);
        return this;
    }

    internal override void Goto(float time)
    {
        foreach (var item in _items.Where(item => time >= item.at && item.IsActive()).ToList())
            item.Goto(time - item.at);
        Finish(time);
    }

    public override void Kill()
    {
        base.Kill();
        _items.ForEach(item => item.Kill());
    }
}

public static class DOTween
{
    internal static readonly List<Tween> tweens = new List<Tween>();

    public static Sequence Sequence() => Play(new Sequence());

    internal static T Play<T>(T tween) where T : Tween
    {
        tweens.Add(tween);
        return tween;
    }

    internal static void Update(float deltaTime)
    {
        foreach (var tween in tweens.ToList().Where(t => t.IsActive()))
            tween.Goto(tween.elapsed += deltaTime);
        tweens.RemoveAll(t => !t.IsActive());
    }
}

public static class ShortcutExtensions
{
    static Vector4 Of(Vector3 v) => new Vector4(v.x, v.y, v.z, 0);
    static Vector4 Of(float f) => new Vector4(f, 0, 0, 0);
    static Vector4 Of(Color c) => new Vector4(c.r, c.g, c.b, c.a);
    static Vector3 Vector(Vector4 v) => new Vector3(v.X, v.Y, v.Z);

    static Tween To(Component target, Func<Vector4> getter, Action<Vector4> setter, Vector4 end, float duration, int vibrato = 0) =>
        DOTween.Play(new Tween { target = target, getter = getter, setter = setter, end = end, duration = duration, vibrato = vibrato });

    static Tween Scale(Transform target, Vector3 end, float duration, int vibrato = 0) =>
        To(target, () => Of(target.localScale), v => target.localScale = Vector(v), Of(end), duration, vibrato);

    static Tween Rotate(Transform target, Vector3 end, float duration, int vibrato = 0) =>
        To(target, () => Of(target.localEulerAngles), v => target.localEulerAngles = Vector(v), Of(end), duration, vibrato);

    public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration) => Rotate(target, endValue, duration);

    public static Tween DOMoveY(this Transform target, float endValue, float duration) =>
        To(target, () => Of(target.position.y), v => target.position = new Vector3(target.position.x, v.X, target.position.z), Of(endValue), duration);

    public static Tween DOScale(this Transform target, float endValue, float duration) => Scale(target, Vector3.one * endValue, duration);

    /// <summary>
    /// randomness and fadeOut are ignored: every shake is the same sine swing and always dies out,
    /// whereas DOTween shakes in random directions.
    /// </summary>
    public static Tween DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness, bool fadeOut) =>
        Scale(target, Vector3.one * strength, duration, vibrato);

    /// <summary>
    /// elasticity is ignored, so the punch is the same sine swing as a shake.
    /// </summary>
    public static Tween DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity) =>
        Scale(target, punch, duration, vibrato);

    public static Tween DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity) =>
        Rotate(target, punch, duration, vibrato);

    /// <summary>
    /// As in DOShakeScale, randomness and fadeOut have no effect.
    /// </summary>
    public static Tween DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato, float randomness, bool fadeOut) =>
        Rotate(target, strength, duration, vibrato);

    /// <summary>
    /// snapping, randomness and fadeOut are ignored here.
    /// </summary>
    public static Tween DOShakeAnchorPos(this RectTransform target, float duration, Vector2 strength, int vibrato, float randomness, bool snapping, bool fadeOut) =>
        To(target, () => Of(target.anchoredPosition), v => target.anchoredPosition = Vector(v), Of(strength), duration, vibrato);

    public static Tween DOFade(this CanvasGroup target, float endValue, float duration) =>
        To(target, () => Of(target.alpha), v => target.alpha = v.X, Of(endValue), duration);

    public static Tween DOColor(this TextMeshProUGUI target, Color endValue, float duration) =>
        To(target, () => Of(target.color), v => target.color = new Color(v.X, v.Y, v.Z, v.W), Of(endValue), duration);

    public static void DOKill(this Component target) => DOTween.tweens.Where(t => t.target == target).ToList().ForEach(t => t.Kill());
}
