using UnityEngine;

public class AICarWheel : MonoBehaviour {
    void Update () {
        // The step is in degrees per frame, so spin speed follows frame rate.
        transform.Rotate (-45, 0, 0);
    }

    // Rotates along the X axix by default.
    // You can set rotation along different axies by changing the first, second or third float.
}
