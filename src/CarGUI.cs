using UnityEngine;

/// <summary>
/// The race screen's display of the active car; ChangeCar hands it that car's controller.
/// </summary>
public class CarGUI : MonoBehaviour {
    public TransformCarController car;
}
