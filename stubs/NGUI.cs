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

    /// <summary>
    /// Only holds the number; in NGUI a panel's alpha also fades every widget under it, which this
    /// stub does not.
    /// </summary>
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
    /// <summary>
    /// A plain flag here; in NGUI, isEnabled is a property tied to the button's collider and state.
    /// </summary>
    public bool isEnabled = true;
}

/// <summary>Moves a value from where it stands to a target over a duration of unscaled time.</summary>
public abstract class UITweener<T> : MonoBehaviour
{
    public float duration;
    public T from, to;
    float elapsed;

    protected abstract T value { get; set; }
    protected abstract T Blend(float factor);

    /// <summary>
    /// Always uses unscaled time and a straight-line blend, with no curve, delay, loop or finish
    /// event as NGUI tweens have.
    /// </summary>
    void Update()
    {
        elapsed += Time.unscaledDeltaTime;
        value = elapsed >= duration ? to : Blend(elapsed / duration);
        if (elapsed >= duration) enabled = false;
    }

    protected static TTween Begin<TTween>(GameObject go, float duration, T target) where TTween : UITweener<T>, new()
    {
        TTween tween = go.GetComponent<TTween>() ?? go.AddComponent<TTween>();
        tween.from = tween.value;
        tween.to = target;
        tween.duration = duration;
        tween.elapsed = 0;
        tween.enabled = duration > 0;
        if (duration <= 0) tween.value = target;
        return tween;
    }
}

public class TweenScale : UITweener<Vector3>
{
    protected override Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
    protected override Vector3 Blend(float factor) { return from + (to - from) * factor; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale) { return Begin<TweenScale>(go, duration, scale); }
}

public class TweenPosition : UITweener<Vector3>
{
    protected override Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
    protected override Vector3 Blend(float factor) { return from + (to - from) * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) { return Begin<TweenPosition>(go, duration, pos); }
}

public class TweenRotation : UITweener<Quaternion>
{
    protected override Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

    // Blends the two rotations component-wise and normalizes the result.
    protected override Quaternion Blend(float factor)
    {
        Quaternion q = new Quaternion(from.x + (to.x - from.x) * factor, from.y + (to.y - from.y) * factor,
            from.z + (to.z - from.z) * factor, from.w + (to.w - from.w) * factor);
        float length = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
        return length > 0 ? new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length) : to;
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot) { return Begin<TweenRotation>(go, duration, rot); }
}
