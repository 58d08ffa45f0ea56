// Stand-in for the LeanTween tween library, which no registry serves: value tweens advanced every
// frame by the engine stand-in's PlayerLoop.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    linear,
    easeOutExpo
}

public class LTDescr
{
    internal GameObject owner;
    internal Action<float, float> onUpdate;
    internal float from;
    internal float to;
    internal float time;
    internal float passed;
    internal LeanTweenType ease;

    public LTDescr setEase(LeanTweenType ease)
    {
        this.ease = ease;
        return this;
    }

    /// <summary>
    /// Calls back (value, ratio); ratio is exactly 1 on the last step, which returns false.
    /// </summary>
    internal bool Step()
    {
        passed += Time.deltaTime;
        float ratio = Math.Min(passed / time, 1f);
        float eased = ease == LeanTweenType.easeOutExpo && ratio < 1f ? 1f - MathF.Pow(2f, -10f * ratio) : ratio;
        onUpdate(from + (to - from) * eased, ratio);
        return ratio < 1f;
    }
}

public static class LeanTween
{
    internal static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr value(GameObject gameObject, Action<float, float> callOnUpdate, float from, float to, float time)
    {
        var tween = new LTDescr { owner = gameObject, onUpdate = callOnUpdate, from = from, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    public static void cancel(GameObject gameObject)
    {
        tweens.RemoveAll(t => t.owner == gameObject);
    }

    internal static void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (!tween.Step())
                tweens.Remove(tween);
        }
    }
}
