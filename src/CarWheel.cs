using UnityEngine;

public class CarWheel : MonoBehaviour {
    public TransformCarController car;
    private Vector3 angles = Vector3.zero;

    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
        // Adds velo*50 degrees each frame, wrapped into 0-360; e.g. velo 2 turns 100 degrees.
        angles.x = (angles.x + car.velo*50)%360;
    	transform.localRotation = Quaternion.Euler(angles);
    }
}
