// Replacement for the LeanTween tween library, with only the tweens the game uses. A tween takes
// its value from where it is when it starts, the frame after it was made, to the target over its
// time with its ease, then calls its onComplete. A null or destroyed object gets no tween.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Only four ease types, where LeanTween offers many more, such as the quad, cubic, sine and
/// elastic families.
/// </summary>
public enum LeanTweenType
{
    linear,
    easeOutBack,
    easeInBack,
    easeOutBounce
}

/// <summary>
/// Only setEase and setOnComplete are offered, where LeanTween's LTDescr has many more setters,
/// delay and looping among them.
/// </summary>
public class LTDescr
{
    internal GameObject target;
    internal float time;
    internal float passed;
    internal int frame;
    internal bool started;
    internal Vector3 from;
    internal Vector3 to;
    internal Func<Vector3> get;
    internal Action<Vector3> set;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action onComplete;

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}

/// <summary>
/// There is no cancel here, so a running tween stops only when it finishes or its object is
/// destroyed; LeanTween offers LeanTween.cancel.
/// </summary>
public static class LeanTween
{
    static List<LTDescr> tweens = new List<LTDescr>();
    static GameObject runner;

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return add(gameObject, to, time, () => gameObject.transform.localScale, value => gameObject.transform.localScale = value);
    }

    public static LTDescr scaleX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject?.transform;
        return add(gameObject, new Vector3(to, 0), time, () => new Vector3(t.localScale.x, 0), value => t.localScale = new Vector3(value.x, t.localScale.y, t.localScale.z));
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return add(gameObject, to, time, () => gameObject.transform.localPosition, value => gameObject.transform.localPosition = value);
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject?.transform;
        return add(gameObject, new Vector3(to, 0), time, () => new Vector3(t.localPosition.x, 0), value => t.localPosition = new Vector3(value.x, t.localPosition.y, t.localPosition.z));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject?.transform;
        return add(gameObject, new Vector3(0, to), time, () => new Vector3(0, t.localPosition.y), value => t.localPosition = new Vector3(t.localPosition.x, value.y, t.localPosition.z));
    }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject?.transform;
        return add(gameObject, new Vector3(0, 0, to), time, () => new Vector3(0, 0, t.localEulerAngles.z), value => t.localEulerAngles = new Vector3(t.localEulerAngles.x, t.localEulerAngles.y, value.z));
    }

    // Fades the SpriteRenderers of the object and of its children together.
    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        return add(gameObject, new Vector3(to, 0), time,
            () => new Vector3(renderers(gameObject).Select(r => r.color.a).DefaultIfEmpty(1).First(), 0),
            value => Array.ForEach(renderers(gameObject), r => r.color = new Color(r.color.r, r.color.g, r.color.b, value.x)));
    }

    static SpriteRenderer[] renderers(GameObject gameObject)
    {
        return gameObject.GetComponentsInChildren<SpriteRenderer>(true);
    }

    static LTDescr add(GameObject gameObject, Vector3 to, float time, Func<Vector3> get, Action<Vector3> set)
    {
        LTDescr tween = new LTDescr { target = gameObject, to = to, time = time, get = get, set = set, frame = Time.frameCount };
        if (gameObject == null)
        {
            return tween;
        }
        if (runner == null)
        {
            runner = new GameObject("~LeanTween");
            runner.AddComponent<LeanTweenRunner>();
            UnityEngine.Object.DontDestroyOnLoad(runner);
        }
        tweens.Add(tween);
        return tween;
    }

    internal static void update()
    {
        foreach (LTDescr tween in tweens.ToList())
        {
            if (tween.target == null)
            {
                tweens.Remove(tween);
                continue;
            }
            if (tween.frame == Time.frameCount)
            {
                continue;
            }
            if (!tween.started)
            {
                tween.started = true;
                tween.from = tween.get();
            }
            tween.passed += Time.deltaTime;
            float ratio = tween.time <= 0 ? 1 : Math.Min(1, tween.passed / tween.time);
            tween.set(tween.from + (tween.to - tween.from) * eased(tween.ease, ratio));
            if (ratio >= 1)
            {
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }

    static float eased(LeanTweenType ease, float t)
    {
        const float overshoot = 1.70158f;
        switch (ease)
        {
            case LeanTweenType.easeOutBack:
                t -= 1;
                return t * t * ((overshoot + 1) * t + overshoot) + 1;
            case LeanTweenType.easeInBack:
                return t * t * ((overshoot + 1) * t - overshoot);
            case LeanTweenType.easeOutBounce:
                if (t < 1 / 2.75f)
                {
                    return 7.5625f * t * t;
                }
                if (t < 2 / 2.75f)
                {
                    t -= 1.5f / 2.75f;
                    return 7.5625f * t * t + 0.75f;
                }
                if (t < 2.5f / 2.75f)
                {
                    t -= 2.25f / 2.75f;
                    return 7.5625f * t * t + 0.9375f;
                }
                t -= 2.625f / 2.75f;
                return 7.5625f * t * t + 0.984375f;
            default:
                return t;
        }
    }
}

// Steps the tweens once a frame, from an object kept across scenes.
class LeanTweenRunner : MonoBehaviour
{
    void Update()
    {
        LeanTween.update();
    }
}
