// Stand-in for Unity's Standard Assets: CrossPlatformInput, whose axes and button presses the host
// sets, and ImageEffectBase, which makes an image effect's material from its shader.
using System.Collections.Generic;
using UnityEngine;

public static class CrossPlatformInput
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    static readonly Dictionary<string, int> pressedInFrame = new Dictionary<string, int>();

    public static float GetAxis(string name) { return axes.TryGetValue(name, out float value) ? value : 0; }
    public static float GetAxisRaw(string name) { return GetAxis(name); }

    /// <summary>True only in the frame in which the button was pressed.</summary>
    public static bool GetButtonDown(string name)
    {
        return pressedInFrame.TryGetValue(name, out int frame) && frame == Time.frameCount;
    }

    public static void SetAxis(string name, float value) { axes[name] = value; }

    /// <summary>Presses the button for the next frame that plays.</summary>
    public static void SetButtonDown(string name) { pressedInFrame[name] = Time.frameCount + 1; }
}

public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;
    Material effectMaterial;

    protected Material material
    {
        get { return effectMaterial ?? (effectMaterial = new Material(shader)); }
    }
}
