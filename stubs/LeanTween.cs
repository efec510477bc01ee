// Stand-in for the tween library LeanTween (no registry serves it): the members the scripts call,
// tweening for real each frame from the scaled delta time the engine hands to Step.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    linear,
    easeInSine,
    easeOutSine,
    easeInOutSine,
    easeOutBack
}

public class LTDescr
{
    enum Loop { none, clamp, pingPong }

    internal GameObject gameObject;
    internal bool done;
    float time;
    float delay;
    double passed;
    bool started;
    LeanTweenType ease = LeanTweenType.linear;
    Loop loop = Loop.none;
    int loopCount;
    Action begin;
    Action<float> apply;
    Action onComplete;
    internal Action<Color> onUpdate;

    internal LTDescr(GameObject gameObject, float time, Action begin, Action<float> apply)
    {
        this.gameObject = gameObject;
        this.time = time;
        this.begin = begin;
        this.apply = apply;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setEase(LeanTweenType ease)
    {
        this.ease = ease;
        return this;
    }

    // loops: there-and-back round trips, -1 forever; it ends back at the start value.
    public LTDescr setLoopPingPong(int loops = -1)
    {
        loop = Loop.pingPong;
        loopCount = loops;
        return this;
    }

    public LTDescr setLoopClamp()
    {
        loop = Loop.clamp;
        if (loopCount == 0)
            loopCount = -1;
        return this;
    }

    // Plays n times, each from the start value; -1 forever.
    public LTDescr setLoopCount(int n)
    {
        if (loop == Loop.none)
            loop = Loop.clamp;
        loopCount = n;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setOnUpdate(Action<Color> onUpdate)
    {
        this.onUpdate = onUpdate;
        return this;
    }

    // Advances by dt; returns true when the tween has played to its end. Time is summed in double
    // and ends within 1e-4 s, as the engine's WaitForSeconds does, so a tween of 0.2 s ends on the
    // tenth 0.02 s frame.
    internal bool Advance(float dt)
    {
        passed += dt;
        if (passed < delay - 1e-4)
            return false;
        if (!started)
        {
            started = true;
            begin?.Invoke();
        }
        double t = Math.Max(passed - delay, 0);
        float ratio;
        bool finished = false;
        if (loop == Loop.none)
        {
            finished = t >= time - 1e-4;
            ratio = finished ? 1f : (float)(t / time);
        }
        else
        {
            float cycle = loop == Loop.pingPong ? 2f * time : time;
            if (loopCount >= 0 && t >= cycle * loopCount - 1e-4)
            {
                finished = true;
                ratio = loop == Loop.pingPong ? 0f : 1f;
            }
            else
            {
                float p = (float)(t % cycle);
                ratio = p < time ? p / time : 2f - p / time;
            }
        }
        apply(Ease(ease, ratio));
        return finished;
    }

    internal void Complete()
    {
        onComplete?.Invoke();
    }

    static float Ease(LeanTweenType type, float x)
    {
        // Ends exactly at 0 and 1, so a finished tween sits exactly on its start or target.
        if (x == 0f || x == 1f)
            return x;
        switch (type)
        {
            case LeanTweenType.easeInSine:
                return 1f - Mathf.Cos(x * Mathf.PI / 2f);
            case LeanTweenType.easeOutSine:
                return Mathf.Sin(x * Mathf.PI / 2f);
            case LeanTweenType.easeInOutSine:
                return -(Mathf.Cos(Mathf.PI * x) - 1f) / 2f;
            case LeanTweenType.easeOutBack:
                const float c1 = 1.70158f;
                const float c3 = c1 + 1f;
                float y = x - 1f;
                return 1f + c3 * y * y * y + c1 * y * y;
            default:
                return x;
        }
    }
}

public static class LeanTween
{
    static List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = Vector3.zero;
        return Add(gameObject, time, () => from = t.position, r => t.position = Lerp(from, to, r));
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = Vector3.zero;
        return Add(gameObject, time, () => from = t.localPosition, r => t.localPosition = Lerp(from, to, r));
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        float from = 0f;
        return Add(gameObject, time, () => from = t.localPosition.x, r =>
        {
            Vector3 p = t.localPosition;
            p.x = Lerp(from, to, r);
            t.localPosition = p;
        });
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        float from = 0f;
        return Add(gameObject, time, () => from = t.localPosition.y, r =>
        {
            Vector3 p = t.localPosition;
            p.y = Lerp(from, to, r);
            t.localPosition = p;
        });
    }

    // Turns the object by addDegrees about a world-space axis through its own position.
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float addDegrees, float time)
    {
        Transform t = gameObject.transform;
        Quaternion from = Quaternion.identity;
        return Add(gameObject, time, () => from = t.rotation,
            r => t.rotation = Quaternion.AngleAxis(addDegrees * r, axis) * from);
    }

    // Turns the object by addDegrees about an axis of its own (local) space.
    public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float addDegrees, float time)
    {
        Transform t = gameObject.transform;
        Quaternion from = Quaternion.identity;
        return Add(gameObject, time, () => from = t.localRotation,
            r => t.localRotation = from * Quaternion.AngleAxis(addDegrees * r, axis));
    }

    // Turns the local rotation to the target euler angles, each axis the short way round.
    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = Vector3.zero;
        Vector3 delta = Vector3.zero;
        return Add(gameObject, time, () =>
        {
            from = t.localRotation.eulerAngles;
            delta = new Vector3(ShortAngle(from.x, to.x), ShortAngle(from.y, to.y), ShortAngle(from.z, to.z));
        }, r => t.localRotation = r == 1f ? Quaternion.Euler(to) : Quaternion.Euler(from + delta * r));
    }

    // Turns the world z angle to the target, the short way round.
    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        float from = 0f;
        float delta = 0f;
        return Add(gameObject, time, () =>
        {
            from = t.eulerAngles.z;
            delta = ShortAngle(from, to);
        }, r =>
        {
            Vector3 e = t.eulerAngles;
            e.z = r == 1f ? to : from + delta * r;
            t.eulerAngles = e;
        });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = Vector3.zero;
        return Add(gameObject, time, () => from = t.localScale, r => t.localScale = Lerp(from, to, r));
    }

    public static LTDescr scaleX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        float from = 0f;
        return Add(gameObject, time, () => from = t.localScale.x, r =>
        {
            Vector3 s = t.localScale;
            s.x = Lerp(from, to, r);
            t.localScale = s;
        });
    }

    // The alpha of the object's own SpriteRenderer colour.
    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        SpriteRenderer sr = null;
        float from = 0f;
        return Add(gameObject, time, () =>
        {
            sr = gameObject.GetComponent<SpriteRenderer>();
            from = sr.color.a;
        }, r =>
        {
            Color c = sr.color;
            c.a = Lerp(from, to, r);
            sr.color = c;
        });
    }

    // The alpha of the Image, or else the Text, on that object.
    public static LTDescr alpha(RectTransform rectTransform, float to, float time)
    {
        UnityEngine.UI.Image image = null;
        UnityEngine.UI.Text text = null;
        float from = 0f;
        return Add(rectTransform.gameObject, time, () =>
        {
            image = rectTransform.GetComponent<UnityEngine.UI.Image>();
            if (image == null)
                text = rectTransform.GetComponent<UnityEngine.UI.Text>();
            from = image != null ? image.color.a : text.color.a;
        }, r =>
        {
            float a = Lerp(from, to, r);
            if (image != null)
            {
                Color c = image.color;
                c.a = a;
                image.color = c;
            }
            else
            {
                Color c = text.color;
                c.a = a;
                text.color = c;
            }
        });
    }

    // Hands each frame's colour to the setOnUpdate callback.
    public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
    {
        LTDescr d = null;
        d = Add(gameObject, time, null, r => d.onUpdate?.Invoke(new Color(
            Lerp(from.r, to.r, r), Lerp(from.g, to.g, r), Lerp(from.b, to.b, r), Lerp(from.a, to.a, r))));
        return d;
    }

    // Stops the object's tweens where they are; their callbacks never run.
    public static void cancel(GameObject gameObject)
    {
        tweens.RemoveAll(d =>
        {
            if (!ReferenceEquals(d.gameObject, gameObject))
                return false;
            d.done = true;
            return true;
        });
    }

    internal static void Step(float deltaTime)
    {
        // Callbacks may add or cancel tweens, so walk a copy.
        foreach (LTDescr d in tweens.ToArray())
        {
            try
            {
                if (d.done || !d.Advance(deltaTime) || d.done)
                    continue;
                d.done = true;
                tweens.Remove(d);
                d.Complete();
            }
            catch (Exception e)
            {
                // As the engine does with a script's exception: logged, and the frame goes on.
                d.done = true;
                tweens.Remove(d);
                Debug.LogError(e);
            }
        }
    }

    internal static void Reset()
    {
        foreach (LTDescr d in tweens)
            d.done = true;
        tweens = new List<LTDescr>();
    }

    static LTDescr Add(GameObject gameObject, float time, Action begin, Action<float> apply)
    {
        LTDescr d = new LTDescr(gameObject, time, begin, apply);
        tweens.Add(d);
        return d;
    }

    static float Lerp(float a, float b, float r)
    {
        return r == 1f ? b : a + (b - a) * r;
    }

    static Vector3 Lerp(Vector3 a, Vector3 b, float r)
    {
        return r == 1f ? b : a + (b - a) * r;
    }

    static float ShortAngle(float from, float to)
    {
        float d = (to - from) % 360f;
        if (d > 180f)
            d -= 360f;
        else if (d < -180f)
            d += 360f;
        return d;
    }
}
