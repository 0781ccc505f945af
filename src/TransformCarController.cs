using UnityEngine;

/// <summary>
/// The player car's controller. velo is the car's speed; CarWheel turns by it.
/// </summary>
public class TransformCarController : MonoBehaviour {
    public float velo;
}
