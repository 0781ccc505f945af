using UnityEngine;

/// <summary>
/// A traffic car's controller. ChangingLane is -1 while it changes to the left lane, 1 to the
/// right, 0 otherwise; Indicator2Way blinks by it.
/// </summary>
public class TransformCarControllerAI2Way : MonoBehaviour {
    public int ChangingLane;
}
