// Stand-in for NGUI, the UI library: widgets, panels, labels, buttons and the scale, position and
// rotation tweens, with the members the game's scripts call.
using UnityEngine;

public class AnchorPoint
{
    public int absolute;
}

public abstract class UIRect : MonoBehaviour
{
    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();

    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;

    public override float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UIPanel : UIRect
{
    float panelAlpha = 1;

    public override float alpha
    {
        get { return panelAlpha; }
        set { panelAlpha = value; }
    }
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}

public class UISprite : UIWidget
{
    public float fillAmount = 1;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

/// <summary>Moves a value from where it stands to a target over a duration of unscaled time.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration;
    float elapsed;

    protected abstract void Sample(float factor);

    protected void Play(float seconds)
    {
        duration = seconds;
        elapsed = 0;
        enabled = seconds > 0;
        if (!enabled) Sample(1);
    }

    void Update()
    {
        elapsed += Time.unscaledDeltaTime;
        float factor = elapsed >= duration ? 1 : elapsed / duration;
        Sample(factor);
        if (factor >= 1) enabled = false;
    }

    protected static T Begin<T>(GameObject go) where T : UITweener, new()
    {
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }
}

public class TweenScale : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor) { transform.localScale = from + (to - from) * factor; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Begin<TweenScale>(go);
        tween.from = go.transform.localScale;
        tween.to = scale;
        tween.Play(duration);
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor) { transform.localPosition = from + (to - from) * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Begin<TweenPosition>(go);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        tween.Play(duration);
        return tween;
    }
}

public class TweenRotation : UITweener
{
    public Quaternion from, to;

    // Blends the two rotations component-wise and normalizes the result.
    protected override void Sample(float factor)
    {
        Quaternion q = new Quaternion(from.x + (to.x - from.x) * factor, from.y + (to.y - from.y) * factor,
            from.z + (to.z - from.z) * factor, from.w + (to.w - from.w) * factor);
        float length = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
        transform.localRotation = length > 0 ? new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length) : to;
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation tween = Begin<TweenRotation>(go);
        tween.from = go.transform.localRotation;
        tween.to = rot;
        tween.Play(duration);
        return tween;
    }
}
