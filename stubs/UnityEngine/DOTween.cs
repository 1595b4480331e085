// Stand-in for DOTween (not its code): tweens take their start value when their delay ends and
// interpolate plainly.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening;

/// <summary>
/// Only three eases exist here, with OutQuad the default, as in DOTween. Each new tween is stepped
/// every frame by a hidden updater until it is done or its target is destroyed.
/// </summary>
public enum Ease { Linear, OutQuad, InOutQuad }

public enum RotateMode { Fast, FastBeyond360 }

public enum LoopType { Restart, Yoyo }

public static class ShortcutExtensions
{
    /// <summary>
    /// The mode argument is ignored, so Fast and FastBeyond360 both lerp the raw Euler angles;
    /// DOTween's Fast mode keeps the turn within 360 degrees.
    /// </summary>
    public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
        new(target, duration, () =>
        {
            Vector3 from = target.localEulerAngles;
            return t => target.localEulerAngles = from + (endValue - from) * t;
        });

    public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
        new(target, duration, () =>
        {
            Vector3 from = target.localPosition;
            return t => target.localPosition = new Vector3(from.x, from.y + (endValue - from.y) * t, from.z);
        });
}

public class Tweener
{
    readonly Transform target;
    readonly float duration;
    /// <summary>Takes the start value; what it gives sets the value at 0..1 of the way.</summary>
    readonly Func<Action<float>> start;
    Action<float> apply;
    float delay, elapsed;
    Ease ease = Ease.OutQuad;
    int loops = 1;
    LoopType loopType;
    Action onComplete;

    internal Tweener(Transform target, float duration, Func<Action<float>> start)
    {
        (this.target, this.duration, this.start) = (target, duration, start);
        TweenUpdater.tweens.Add(this);
    }

    public Tweener SetEase(Ease value) { ease = value; return this; }
    public Tweener SetLoops(int count, LoopType type = LoopType.Restart) { loops = count; loopType = type; return this; }
    public Tweener SetDelay(float seconds) { delay = seconds; return this; }
    public Tweener OnComplete(Action action) { onComplete = action; return this; }

    /// <summary>Advances by dt; false once complete or once its target is destroyed.</summary>
    internal bool Step(float dt)
    {
        if (target.gameObject.destroyed) return false;
        if (apply == null)
        {
            if ((delay -= dt) > 0) return true;
            (dt, apply) = (-delay, start());
        }
        elapsed += dt;
        bool done = loops >= 0 && elapsed >= duration * loops;
        int loop = done ? loops - 1 : (int)(elapsed / duration);
        float t = done ? 1 : elapsed / duration - loop;
        if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
        apply(ease switch { Ease.Linear => t, Ease.OutQuad => 1 - (1 - t) * (1 - t), _ => t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t) });
        if (done) onComplete?.Invoke();
        return !done;
    }
}

/// <summary>The hidden behaviour, not in the scene, that advances every tween each frame.</summary>
class TweenUpdater : MonoBehaviour
{
    internal static readonly List<Tweener> tweens = new();

    static TweenUpdater() => new GameObject("[DOTween]", false).AddComponent<TweenUpdater>();

    void Update()
    {
        foreach (Tweener tween in tweens.ToArray())
            if (!tween.Step(Time.deltaTime)) tweens.Remove(tween);
    }
}
